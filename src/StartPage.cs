/*
 * Title screen: wires the start button, plays the main music, shows the application version and
 * destroys any object named Canvas. Pressing start loads the Main scene and plays the confirm
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPage : MonoBehaviour
{

    public Button btn_start;
    public GameObject GM;
    public GameObject savaData;
    public Text lab_version;

    // Use this for initialization
    void Start()
    {
        btn_start.onClick.AddListener(startClicked);
        GM.GetComponent<GameManager>().playBGM("bgm_main");
        lab_version.text = "Ver. " + Application.version;

        if(GameObject.Find("Canvas")!=null){
            Destroy(GameObject.Find("Canvas"));
        }
    }

    private void startClicked()
    {
        SceneManager.LoadScene("Main");
        GM.GetComponent<GameManager>().playSE("se_confirm", 1f);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
