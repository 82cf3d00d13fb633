using UnityEngine;

public class hummer_sc : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void disable(){
		gameObject.SetActive (false);
	}
}
