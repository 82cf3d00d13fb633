/*
 * Walks a new player through a fixed sequence of tutorial slides; each nextSlide call advances a
 * counter and switches which images, sprites and inputs are shown. Early slides show a speech
 * bubble and a character. Slide 4 asks for a name, and only confirmNameClicked moves past it.
 * Slides 8 to 27 step through seven status-bar explanations before the speech slides return. Past
 * slide 30 the tutorial destroys its own object, marks itself done in GameManager, resets the main
 * window ID and unlocks camera dragging.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialController : MonoBehaviour {
	
	/// <summary>
	/// Number of the slide on screen. Start sets it to 0 and immediately advances to 1, and every
	/// nextSlide call adds one.
	/// </summary>
	public int current_slide;
    private GameManager gm;

    //== UI ==
    public Image bubble;
    public Image text_1;
	public Image character;
	public InputField tf_name;
	public Button btn_next;

	public Image status_bar1;
	public Image status_bar1_intro_1;
	public Image status_bar1_intro_2;
	public Image status_bar1_intro_3;

	public Image status_bar2;
	public Image status_bar2_intro_1;
	public Image status_bar2_intro_2;

	public Image status_bar3;
	public Image status_bar3_intro_1;
	public Image status_bar3_intro_2;

	public Image status_bar4;
	public Image status_bar4_intro_1;

	public Image status_bar5;
	public Image status_bar5_intro_1;
	public Image status_bar5_intro_2;

	public Image status_bar6;
	public Image status_bar6_intro_1;

	public Image status_bar7;
	public Image status_bar7_intro_1;

	public Image full_intro;

	// Use this for initialization
	void Awake () {
		gm = GameObject.Find ("GM_start").GetComponent<GameManager>();
	}

	void Start () {
		current_slide = 0;
		nextSlide();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// An empty name only plays a cancel sound and leaves the player on the slide. A non-empty name
	/// is stored through set_userName, the field is hidden and the tutorial advances.
	/// </summary>
	public void confirmNameClicked()
	{
		// validation check
		if(tf_name.text != string.Empty)
		{
			// disable input field
			tf_name.gameObject.SetActive(false);

			// save user name
			string userName = tf_name.text;
			GameObject.Find ("GM_start").GetComponent<GameManager>().set_userName(userName);
			nextSlide();
		}
		else
		{
			gm.playSE("se_cancel", 1.0f);
		}
	}

	public void nextSlide()
	{
		current_slide ++;

        // play se
        gm.playSE("se_confirm", 1.0f);
        
		// Speech slides set the bubble, text and character visibility explicitly. Status-bar
		// slides only switch on one more explanation image on top of what the previous slide left.
		switch(current_slide)
		{
		case 1:
			bubble.enabled = true;
			text_1.enabled = true;
			character.enabled = true;
			character.sprite = Resources.Load<Sprite>("UI/Tutorial/S1");
			text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/01s");
			break;
		case 2:
            bubble.enabled = true;
            text_1.enabled = true;
            character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S2");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/02s");
            break;
		case 3:
            bubble.enabled = true;
            text_1.enabled = true;
            character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S3");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/03s");
            break;
		// Hides the speech and disables the next button, so the only way forward is
		// confirmNameClicked. Its nextSlide call lands on slide 5, which re-enables the button.
		case 4:
			bubble.enabled = false;
			text_1.enabled = false;
			character.enabled = true;
			tf_name.gameObject.SetActive(true);
			tf_name.Select();
			tf_name.ActivateInputField();
			btn_next.enabled = false;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S3");
            break;
		case 5:
			bubble.enabled = true;
			text_1.enabled = true;
			character.enabled = true;
			btn_next.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S1");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/05s");
            break;
		case 6:
			bubble.enabled = true;
			text_1.enabled = true;
			character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S4");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/06s");
            break;
		case 7:
			bubble.enabled = true;
			text_1.enabled = true;
			character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S3");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/07s");
            break;
		// Start of the status-bar walkthrough. Each bar is shown, its explanation images switch on
		// one per tap, and then it is hidden as the next bar appears.
		case 8:
			bubble.enabled = false;
			text_1.enabled = false;
			character.enabled = false;
			status_bar1.gameObject.SetActive(true);
			break;
		case 9:
			status_bar1_intro_1.enabled = true;
			break;
		case 10:
			status_bar1_intro_2.enabled = true;
			break;
		case 11:
			status_bar1_intro_3.enabled = true;
			break;
		case 12:
			status_bar1.gameObject.SetActive(false);
			status_bar2.gameObject.SetActive(true);
			break;
		case 13:
			status_bar2_intro_1.enabled = true;
			break;
		case 14:
			status_bar2_intro_2.enabled = true;
			break;
		case 15:
			status_bar2.gameObject.SetActive(false);
			status_bar3.gameObject.SetActive(true);
			break;
		case 16:
			status_bar3_intro_1.enabled = true;
			break;
		case 17:
			status_bar3_intro_2.enabled = true;
			break;
		case 18:
			status_bar3.gameObject.SetActive(false);
			status_bar4.gameObject.SetActive(true);
			break;
		case 19:
			status_bar4_intro_1.enabled = true;
			break;
		case 20:
			status_bar4.gameObject.SetActive(false);
			status_bar5.gameObject.SetActive(true);
			break;
		case 21:
			status_bar5_intro_1.enabled = true;
			break;
		case 22:
			status_bar5_intro_2.enabled = true;
			break;
		case 23:
			status_bar5.gameObject.SetActive(false);
			status_bar6.gameObject.SetActive(true);
			break;
		case 24:
			status_bar6_intro_1.enabled = true;
			break;
		case 25:
			status_bar6.gameObject.SetActive(false);
			status_bar7.gameObject.SetActive(true);
			break;
		case 26:
			status_bar7_intro_1.enabled = true;
			break;
		// After the last bar, one combined overview image replaces the individual bars before the
		// speech slides resume at 28.
		case 27:
			status_bar7.gameObject.SetActive(false);
			full_intro.enabled = true;
			break;
		case 28:
			full_intro.enabled = false;
			bubble.enabled = true;
			text_1.enabled = true;
			character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S5");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/09s");
            break;
        case 29:
            bubble.enabled = true;
            text_1.enabled = true;
            character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S2");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/10s");
            break;
        case 30:
            bubble.enabled = true;
            text_1.enabled = true;
            character.enabled = true;
            character.sprite = Resources.Load<Sprite>("UI/Tutorial/S1");
            text_1.sprite = Resources.Load<Sprite>("UI/Tutorial/11s");
            break;
		// Any slide past 30 ends the tutorial. Destroy only takes effect at the end of the frame,
		// so the GameManager flag and camera dragging are still set after it.
		default:
            // Set current window
            GameObject.Find("MainController").GetComponent<MainController>().current_window_ID = 0;
            
            Destroy(gameObject);
			GameObject.Find("GM_start").GetComponent<GameManager>().set_tutorial(true);
			GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable = true;
			break;
		}
	}

}
