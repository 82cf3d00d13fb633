/*
 * Keeps the top bar in step with GameManager's player data: hearts, refill countdown, level and
 * experience, hunger and coins. Awake finds the GameManager object named GM_start and gathers the
 * five heart slots into an array before drawing them. Start draws experience, hunger and coins
 * once, and Update re-runs the heart countdown every frame. Other screens call the public set and
 * update methods after changing state. The ad button hooks the GameManager's interstitial so that
 * a heart is granted when the ad closes.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class TopBarController : MonoBehaviour {

    //===UI===
    public GameManager gm;

    public Text lab_lv;
    public Text lab_time;
    public Text lab_money;
    public Text lab_hungry;
    public Text lab_exp;

    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    public GameObject heart4;
    public GameObject heart5;
    
    public Image img_hungryProgress;
    public Image img_expProgress;
    public Sprite img_heart_pink;
    public Sprite img_heart_gray;

    public GameObject panel_captureEffect;


    /// <summary>
    /// Filled in Awake from heart1 to heart5. The index order decides which hearts turn pink first.
    /// </summary>
    private GameObject[] hearts;

    void Awake()
    {
        
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        hearts = new GameObject[5] { heart1, heart2, heart3, heart4, heart5 };
        update_hearts();

    }

    // Use this for initialization
    void Start () {
        
        setExp_UI();
        setHungry_UI();
        update_coins();
        
    }
	
	// Update is called once per frame
	void Update () {
        
        setTimer();
	}


    //=== redraw UI after game state change ===
    public void SetHearts_UI(int numOfHearts)
    {
        // Every slot is reset to gray and inactive first, so lowering the count clears hearts left
        // pink by an earlier call. A numOfHearts above 5 would index past the array and throw, and
        // zero or less leaves all hearts gray.
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].GetComponent<Image>().sprite = img_heart_gray;
            hearts[i].GetComponent<Animator>().SetBool("isActive", false);
        }
        for (int i = 0; i < numOfHearts; i++)
        {
            hearts[i].GetComponent<Image>().sprite = img_heart_pink;
            hearts[i].GetComponent<Animator>().SetBool("isActive", true);
        }
    }

    //=== setTimer ===
    public void setTimer()
    {

        int heart_recover_time_package = GameSetting.min_heartRecoverTime;
        int current_heart = gm.playerData.heart;

        // Below max_hearts a countdown runs. It is the recovery period in seconds minus the
        // timestamp difference since lastRecoveryTime, taken modulo the period expressed in
        // milliseconds. When it reaches zero or below, gm.countNumOfHeart recalculates the heart
        // count and the hearts are redrawn.
        if (current_heart < GameSetting.max_hearts)
        {
            // count the time last till next recovery
            int time_in_seconds = (heart_recover_time_package * 60) - (int)((GameManager.GetTimeStamp(true) - gm.playerData.lastRecoveryTime) % (heart_recover_time_package * 1000 * 60));

            // when time is up
            if (time_in_seconds <= 0)
            {
                gm.countNumOfHeart();
                SetHearts_UI(gm.playerData.heart);
            }

            // Example: 125 seconds left gives 2:05, because the format string pads the seconds to
            // two digits.
            int minute = time_in_seconds / 60;
            int second = time_in_seconds % 60;
            lab_time.text = minute + ":" + second.ToString("00");
        }
        else
        {
            // While hearts are full this branch runs every frame, so gm.updateLastRecoverTime is
            // called continuously until a heart is spent.
            gm.updateLastRecoverTime();
            lab_time.text = "00:00";
        }
        
    }

    //=== setExp ===
    public void setExp_UI()
    {
        int max_exp = GameSetting.max_exp;
        int real_exp = gm.playerData.exp;
        // Experience is cumulative: the level is the whole number of max_exp blocks and the label
        // shows the remainder. With max_exp 100 and exp 250, the level is 2 and the label reads
        // 50/100.
        int current_exp = real_exp % max_exp;
        int current_level = (real_exp - current_exp) / max_exp ;

        // Once gm.playerData.get_level() reaches GameSetting.max_lv, the fixed max text replaces
        // the computed level.
        string level_text = gm.playerData.get_level() < GameSetting.max_lv ? "LV " + current_level : "LV 35\n(MAX)";

        lab_lv.text = level_text;

        lab_exp.text = current_exp + "/" + max_exp;

        float ratio = (float)current_exp / GameSetting.max_exp;
        // The fraction picks one of five pre-drawn bar sprites. A fraction of 0.5 loads lv_bar_60,
        // and an exact 0.2 still takes lv_bar_20.
        if (ratio <= 0.2f)
        {
            img_expProgress.sprite = Resources.Load<Sprite>("UI/TopBar/lv_bar_20");
        }
        else if (ratio <= 0.4f)
        {
            img_expProgress.sprite = Resources.Load<Sprite>("UI/TopBar/lv_bar_40");
        }
        else if (ratio <= 0.6f)
        {
            img_expProgress.sprite = Resources.Load<Sprite>("UI/TopBar/lv_bar_60");
        }
        else if (ratio <= 0.8f)
        {
            img_expProgress.sprite = Resources.Load<Sprite>("UI/TopBar/lv_bar_80");
        }
        else
        {
            img_expProgress.sprite = Resources.Load<Sprite>("UI/TopBar/lv_bar_100");
        }

    }

    //=== setCoins ===
    public void update_coins()
    {
        if (lab_money == null)
        {
            Debug.Log("lab_money is null");
        }
        // Formats with thousands separators, so 12345 becomes 12,345 under a culture that uses
        // commas.
        lab_money.text = string.Format("{0:n0}", gm.playerData.coins);
    }

    //=== update hearts ===
    public void update_hearts()
    {
        SetHearts_UI(gm.playerData.heart);
    }

    //=== setHungry ===
    public void setHungry_UI()
    {

        int max_hungry = GameSetting.max_hungry;
        int real_current_hungry = gm.playerData.hungry;
        // Hunger becomes a truncated whole percentage: hungry 37 of max 50 gives 74, shown as 74%
        // with hungry_bar_80.
        int ratio = (int)(real_current_hungry / (double)max_hungry * 100);
        lab_hungry.text = ratio.ToString() + "%";

        if (ratio <= 20)
        {
            img_hungryProgress.sprite = Resources.Load<Sprite>("UI/TopBar/hungry_bar_20");
        }
        else if (ratio <= 40)
        {
            img_hungryProgress.sprite = Resources.Load<Sprite>("UI/TopBar/hungry_bar_40");
        }
        else if (ratio <= 60)
        {
            img_hungryProgress.sprite = Resources.Load<Sprite>("UI/TopBar/hungry_bar_60");
        }
        else if (ratio <= 80)
        {
            img_hungryProgress.sprite = Resources.Load<Sprite>("UI/TopBar/hungry_bar_80");
        }
        else
        {
            img_hungryProgress.sprite = Resources.Load<Sprite>("UI/TopBar/hungry_bar_100");
        }
	
    }

    public void playAd_recoverHeartClicked()
    {
        // When gm.isCheat is set, the ad is skipped and the heart is granted at once. Otherwise
        // the grant waits for AdPlayCompleteHandle.
        if (!gm.isCheat)
        {
            Debug.Log("playAd_recoverHeartClicked");
            gm.interstitial.OnAdClosed += AdPlayCompleteHandle;
            // show ad
            if (!gm.show_ad())
            {
                gm.interstitial.OnAdClosed -= AdPlayCompleteHandle;
                gm.playSE("se_wrong", 1.0f);
                gm.show_noAdWin();
                Handheld.Vibrate();
            }
        }
        else
        {
            gm.setHearts(1, false);
            update_hearts();
        }
    }

    /// <summary>
    /// Runs on the interstitial's OnAdClosed event. The used ad is destroyed and a new one
    /// requested before a heart is handed back through gm.setHearts(1, false).
    /// </summary>
    void AdPlayCompleteHandle(object sender, EventArgs args)
    {
        Debug.Log("Receive callback from GM ad closed");
        gm.interstitial.Destroy();
        gm.RequestInterstitial();

        // set 1 heart back
        gm.setHearts(1, false);
        update_hearts();
    }

    public void captureScreen()
    {
        // Turns on the capture effect panel and plays a camera sound. Nothing in this class turns
        // the panel off.
        panel_captureEffect.SetActive(true);
        playSE("se_camera", 1.0f);
    }

    public void playSE(string se_name, float pitch)
    {
        gm.playSE(se_name, pitch);
    }
}
