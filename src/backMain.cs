/*
 * Button handler that loads the scene named in goToTheSence and keeps the suimui and top objects
 * alive through the load. It then moves suimui to a fixed spot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class backMain : MonoBehaviour
{
    public Button btn_backMain;
    public GameObject GM;
    public GameObject suimui;
    public GameObject top;
    public GameObject savaData;
    public string goToTheSence;

    private void Start()
    {
        btn_backMain.onClick.AddListener(toFittingClicked);
    }
    private void toFittingClicked()
    {
        SceneManager.LoadScene(goToTheSence);
        // LoadScene finishes on the next frame, so these calls still take effect before the
        // current scene unloads.
        DontDestroyOnLoad(suimui);
        DontDestroyOnLoad(top);
        suimui.transform.position = new Vector3(-1.5f, -1.2f, 1);
        Debug.Log("a");
    }

    void Update()
    {

    }
}
