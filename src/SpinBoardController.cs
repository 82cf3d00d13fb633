/*
 * Runs a four-way spin wheel that decides whether a respawn story event succeeds. start_spin
 * disables the start button and starts the spin animation. A coroutine then waits a random 3 to 6
 * seconds, and randomStop picks a stopping segment. didEndSpin, when invoked, compares that
 * segment with target_num: a match shows the respawn and saves lastEvent as none, and a miss shows
 * the retry object. The retry ad restarts the spin when the ad closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SpinBoardController : MonoBehaviour {

    public GameObject obj_retry, touch;
    public Transform btn_start;
    public Animator anim;
    public int target_num;
    /// <summary>
    /// Segment index 0 to 3 chosen by the last randomStop call and read by didEndSpin.
    /// </summary>
    int current_randomStopInt;
    public StoryController obj_storyController;

    public GameManager gm;
    


    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
    }

    void Update(){}

    /// <summary>
    /// After the retry ad closes, the interstitial is replaced with a fresh request and the wheel
    /// spins again without another button press.
    /// </summary>
    void AdPlayCompleteHandle(object sender, System.EventArgs args)
    {
        // done ad and play again
        gm.interstitial.Destroy();
        gm.RequestInterstitial();
        start_spin();

        Debug.Log("Receive callback from GM ad closed");
    }

    public void play_ad()
    {
        // do callback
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

    public void start_spin()
    {
        gm.playSE("se_leave", 1);
        btn_start.GetComponent<Button>().interactable = false;
        touch.SetActive(false);
        obj_retry.SetActive(false);
		anim.SetTrigger("start");
        float rnd_waitTime = Random.Range(3f, 6f);
        StartCoroutine(waitAndStop(rnd_waitTime));
	}

    IEnumerator waitAndStop(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        randomStop();
    }


    void randomStop()
    {
        // Random.Range with int bounds excludes 100, so each quarter of 0..99 has a 25% chance;
        // for example, 62 picks segment 2 and triggers stop_3.
        int rnd = Random.Range(0, 100);

        if (rnd >= 0 && rnd < 25)
        {
            current_randomStopInt = 0;
            anim.SetTrigger("stop_1");
        }
        else if (rnd >= 25 && rnd < 50)
        {
            current_randomStopInt = 1;
            anim.SetTrigger("stop_2");
        }
        else if (rnd >= 50 && rnd < 75)
        {
            current_randomStopInt = 2;
            anim.SetTrigger("stop_3");
        }
        else if (rnd >= 75 && rnd < 100)
        {
            current_randomStopInt = 3;
            anim.SetTrigger("stop_4");
        }

    }

    public void didEndSpin()
    {
        gm.playSE("se_leave2", 1);
        btn_start.GetComponent<Button>().interactable = true;
        if (current_randomStopInt == target_num)
        {
            obj_retry.SetActive(false);
            obj_storyController.show_respawn();
            
            // Save event record
            gm.playerData.lastEvent = EventManager.EventName.none;
            gm.saveGame();
        }
        else
        {
            obj_retry.SetActive(true);
        }
    }

}
