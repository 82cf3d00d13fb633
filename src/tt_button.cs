/*
 * Button handlers that hide their own object. For games one and two they also tell the GameManager
 * found as GM_start to set that game up; the third only hides.
 */
using UnityEngine;

public class tt_button : MonoBehaviour {
    public GameManager gm;
    public GameObject tt;

    // Use this for initialization
    void Start () {  
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
    }
	
	// Update is called once per frame
	void Update () {

    }
    public void disableGame1()
    {
        transform.gameObject.SetActive(false);
        gm.setGame1();
    }
    public void disableGame2()
    {
        transform.gameObject.SetActive(false);
        gm.setGame2();
    }
    public void disableGame3()
    {
        transform.gameObject.SetActive(false);
    }
}
