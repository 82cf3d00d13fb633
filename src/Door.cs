/*
 * Scene-change button: a click asks the GameManager on GM_start to play se_door, then loads the
 * scene named in goToTheScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public Button btn_toFitting;
    public GameManager gm;
    public GameObject savaData;
    public string goToTheScene;

    void Start()
    {
        btn_toFitting.onClick.AddListener(toFittingClicked);
        // The lookup by name needs an object called GM_start with a GameManager in the loaded
        // scene.
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();


    }
    public void toFittingClicked()
    {
        gm.playSE("se_door", 1);
        SceneManager.LoadScene(goToTheScene);
    }

    void Update()
    {

    }

}
