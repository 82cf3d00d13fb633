/*
 * An effect object that deactivates itself when hide_self is called.
 */
using UnityEngine;

public class EffectController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	  
	}
	
	// Update is called once per frame
	void Update () {
	  
	}

	public void hide_self(){
		gameObject.SetActive(false);
	}
}
