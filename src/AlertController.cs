/*
 * Shows a message box whose buttons both destroy it, and setUpAlert must be called after creating
 * it to fill in the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertController : MonoBehaviour {

	public GameObject btn_confirm;
	public GameObject btn_cancel;
	public Text lab;

	// Use this for initialization
	void Start () {
	  
	}

	// Update is called once per frame
	void Update () {
	  
	}

	public void setUpAlert(string alertText,bool isSingleBtn){
		btn_confirm.GetComponent<Button>().onClick.AddListener(destorySelf);
		btn_cancel.GetComponent<Button>().onClick.AddListener(destorySelf);
		// In single-button mode only the confirm button stays visible.
		if(isSingleBtn){
			btn_cancel.SetActive(false);
		}
		lab.text = alertText;
	}

	public void destorySelf(){
		Destroy(gameObject);
	}
}
