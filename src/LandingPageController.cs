/*
 * Switches to the Start scene by name when landing_to_start is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LandingPageController : MonoBehaviour
{

	public void landing_to_start()
	{
		SceneManager.LoadScene ("Start");
	}


}
