/*
 * Runs each round on this object's Animator: startClicked shows the optional task or fires the
 * start trigger, taskCliked fires it after the task, and show_endGame fires the end trigger and a
 * result animation. The coin button then pays the scoreboard score again, at once in cheat mode or
 * after the interstitial closes.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class CountdownController : MonoBehaviour
{
	public GameObject targetController;
	public Animator resultAnimatior;
	public GameObject character;
	public GameObject task;
	public GameManager gm;
	public GameObject popWindow;
	public GameObject dbCoins;
	ScoreUIController scoreboard;
	TopBarController controller_topBar;

	// Use this for initialization
	void Start ()
	{	
		// This overwrites any gm set in the Inspector, and Find returns null if an object with one
		// of these names is missing.
		gm = GameObject.Find("GM_start").GetComponent<GameManager>();
		scoreboard = GameObject.Find("score").GetComponent<ScoreUIController>();
		controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void taskCliked(){
		task.gameObject.SetActive(false);
		character.SetActive(true);
		Animator anim = GetComponent<Animator>();
		anim.SetTrigger("start");
		resultAnimatior.gameObject.SetActive(false);

	}

	public void startClicked(){
		resultAnimatior.gameObject.SetActive(false);
		// Re-enables the coin button that dbCoinsClicked disabled in the last round.
		dbCoins.GetComponent<Button>().interactable = true;
		dbCoins.SetActive(false);
		// With no hearts left the round doesn't start, and a popup is shown instead.
		if(gm.playerData.heart > 0){
			if(task != null){
				task.gameObject.SetActive(true);
				targetController.SendMessage("game2task");
			}else{
				Animator anim = GetComponent<Animator>();
				anim.SetTrigger("start");
			}
		}else{
			gm.playSE("se_wrong",1f);
			Handheld.Vibrate();
			popWindow.SetActive(true);
		}
	}

	public void call_start_game(){
		targetController.SendMessage("start_game");
	}

	public void show_endGame(string animationName){
		dbCoins.SetActive(true);

		GameManager gm = GameObject.Find("GM_start").GetComponent<GameManager>();

		Animator anim = GetComponent<Animator>();
		anim.SetTrigger("end");
		gm.playSE("se_endBell",1f);

		// An empty name skips the result animation.
		if(animationName != string.Empty){
			resultAnimatior.gameObject.SetActive(true);
			resultAnimatior.SetTrigger(animationName);
		}
	}

	public void playSE_readyGO(){
		GameManager gm = GameObject.Find("GM_start").GetComponent<GameManager>();
		gm.playSE("se_ready_go",1f);
	}

	public void dbCoinsClicked(){
		// Disabled first, so a second tap doesn't start another payout.
		dbCoins.GetComponent<Button>().interactable = false;
		if(!gm.isCheat){
			gm.interstitial.OnAdClosed += AdPlayCompleteHandle;
			// When show_ad returns false, the handler is taken off again, and the player hears an
			// error sound and sees the no-ad window.
			if(!gm.show_ad()){
				gm.interstitial.OnAdClosed -= AdPlayCompleteHandle;
				gm.playSE("se_wrong",1f);
				gm.show_noAdWin();
				Handheld.Vibrate();
			}
		}


		else{
			do_doubleCoin();

		}
	}

	void AdPlayCompleteHandle(object sender, EventArgs args){
        // Destroys the used interstitial and requests a new one before paying out.
        gm.interstitial.Destroy();
        gm.RequestInterstitial();
        do_doubleCoin();		
	}

	void do_doubleCoin(){
		int addNum = scoreboard.score;
		gm.setCoins(addNum);
		gm.playSE("se_money",1f);
		controller_topBar.update_coins();

		scoreboard.change_score(scoreboard.score);
	}

}
