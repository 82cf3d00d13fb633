/*
 * Shows or hides the win popup, and on confirm passes the click to the TopBarController found in
 * Start before hiding the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_heart : MonoBehaviour {
    TopBarController tbc;
    public GameObject win;

    // Use this for initialization
    void Start () {
        // The controller is looked up once here, so ad_confirm relies on Start having run first.
        tbc = GameObject.Find ("controller_top").GetComponent<TopBarController> ();
    }

    // Update is called once per frame
    void Update () {
	}

    public void ad_confirm() {
        tbc.playAd_recoverHeartClicked();
        win.SetActive(false);
    }

    public void pop_this() {
        win.SetActive(true);
    }

    public void ad_cancel() {
        win.SetActive(false);
    }


}
