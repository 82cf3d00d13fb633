/*
 * Forwards clicks to the game1Controller found by name. show calls setTri and then hides this
 * object, and setFalse calls setHoleFalse.
 */
using UnityEngine;

public class yellow_sc : MonoBehaviour {
    game1Controller g1c = new game1Controller();
    // Use this for initialization
    void Start () {
        g1c = GameObject.Find("game1Controller").GetComponent<game1Controller>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void show()
    {
        g1c.setTri();
        transform.gameObject.SetActive(false);
    }
    public void setFalse()
    {
        g1c.setHoleFalse();
    }
}
