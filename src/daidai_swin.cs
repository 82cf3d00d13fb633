/*
 * Hides its own GameObject when hideSelf is called, logging a debug message first.
 */
using UnityEngine;

public class daidai_swin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  
	}

	// Update is called once per frame
	void Update () {
	  
	}

	public void hideSelf(){
		Debug.Log("hide");
		gameObject.SetActive(false);
	}
}
