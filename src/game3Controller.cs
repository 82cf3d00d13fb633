/*
 * Drives the round loop of the fishing mini-game. start_game resets hearts, score and bait, then
 * do_start_game waits 3-5 s before waitAndHocking creates a new MiniGame3Fish and opens a 4 s bite
 * window. An upward swipe, or the up arrow, in that window calls startFshing, which starts
 * Game3Slider. Game3Slider then calls back fishingSuccess or fishingFail. Success awards coins and
 * score or bait and shows a result panel whose confirmResult, like a fail, leads to
 * waitAndHideSlider, which ends the game when bait runs out or schedules the next bite. Update
 * also spawns swimming fish clones on its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static MiniGame3Fish;

public class game3Controller : MonoBehaviour
{
    public GameManager gm;
    TopBarController controller_topBar;

    public GameObject obj_setting;

    public GameObject panelSlider;
    public Game3Slider slider;
    public GameObject character;
    public GameObject hints;
    public int default_numOfBait;
    public Animator charaAnim;
    public bool isSwiped;
    public bool isHocking;
    public MiniGame3Fish currentFish;

    public PanelBaitController panelBaitController;

    public CountdownController countdownController;

    public int conisOfFish;

    /// <summary>
    /// The first touch's start position, divided by screen width, and its start time, kept from the
    /// Began phase to the Ended phase.
    /// </summary>
    private Vector2 startPos;
    private float startTime;

    public GameObject fishes;

    /// <summary>
    /// A swipe counts only if it ends within 0.5 s and covers at least 0.17 screen widths, e.g.
    /// about 184 px on a 1080 px wide screen.
    /// </summary>
    public const float MAX_SWIPE_TIME = 0.5f;
    public const float MIN_SWIPE_DISTANCE = 0.17f;

    public GameObject result;
    public Text txt_result;
    public Image img_result;

    public GameObject fish;

    public GameObject daidai;

    public ScoreUIController obj_score;

    public GameObject btn_start;

    /// <summary>
    /// The top bar, the GameManager and the bottom bar are found by object name, so those objects
    /// must exist. sprites_fishes must be non-empty before Update indexes it.
    /// </summary>
    private void Start()
    {
        controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();

        gm = GameObject.Find("GM_start").GetComponent<GameManager>();

        GameObject bottom = GameObject.Find("bottom");
        bottom.SetActive(false);

        sprites_fishes = Resources.LoadAll<Sprite>("UI/MiniGame/game3/fishes");

        // Music is restarted only when another clip is playing.
        if (gm.bgm.clip.name != "bgm_mini")
            gm.playBGM("bgm_mini");

        panelBaitController.numOfBait = default_numOfBait;
        panelBaitController.updateBaitUI();

    }

    public bool debugWithArrowKeys = true;
    /// <summary>
    /// Counts down to the next fish spawn: the first comes after 2 s, later ones every 2.5 s.
    /// </summary>
    float time = 2;
    float timeBoom = 4;
    float maxHeight;
    GameObject newFish;
    GameObject newBoom;
    private void Update()
    {
        // rnd is rolled every frame but used only when a spawn is due. This gives daidai an 8 in
        // 1000 chance per spawn, and only while it is hidden.
        int rnd = Random.Range(0, 1000);
        
        time -= Time.deltaTime;
        if(time < 0)
        {
            if (rnd < 8 && !daidai.activeSelf)
            {
                int rndDai = Random.Range(0, 2);
                if (rndDai == 0)
                {
                    // Integer Random.Range excludes the top, so on a 1920 px tall screen the
                    // height lies in -384..383.
                    float newY_dai = Random.Range(-Screen.height / 5, Screen.height / 5);
                    daidai.transform.localPosition = new Vector3(daidai.transform.localPosition.x + 2000, newY_dai, daidai.transform.localPosition.z);
                    daidai.SetActive(true);
                    daidai.GetComponent<Animator>().SetTrigger("right");
                }
                else if(rndDai == 1)
                {
                    float newY_dai = Random.Range(-Screen.height / 5, Screen.height / 5);
                    daidai.transform.localPosition = new Vector3(daidai.transform.localPosition.x - 2000, newY_dai, daidai.transform.localPosition.z);
                    daidai.SetActive(true);
                    daidai.GetComponent<Animator>().SetTrigger("left");
                }
            }


            time = 2.5f;
            float newY = Random.Range(-Screen.height / 5, Screen.height / 5);
            newFish = Instantiate(fish, fishes.transform);
            // Four equally likely variants. Cases 0 and 2 start 2000 units to the left and use the
            // right or right_fast trigger; cases 1 and 3 start to the right and use left or
            // left_fast.
            int rndFish = Random.Range(0, 4);
            if(rndFish == 0)
            {
                newFish.transform.localPosition = new Vector3(newFish.transform.localPosition.x - 2000, newY, newFish.transform.localPosition.z);
                newFish.SetActive(true);
                newFish.GetComponent<Animator>().SetTrigger("right");
            }
            else if(rndFish == 1)
            {
                newFish.transform.localPosition = new Vector3(newFish.transform.localPosition.x + 2000, newY, newFish.transform.localPosition.z);
                newFish.SetActive(true);
                newFish.GetComponent<Animator>().SetTrigger("left");
            }
            else if(rndFish == 2)
            {
                newFish.transform.localPosition = new Vector3(newFish.transform.localPosition.x - 2000, newY, newFish.transform.localPosition.z);
                newFish.SetActive(true);
                newFish.GetComponent<Animator>().SetTrigger("right_fast");
            }
            else if (rndFish == 3)
            {
                newFish.transform.localPosition = new Vector3(newFish.transform.localPosition.x + 2000, newY, newFish.transform.localPosition.z);
                newFish.SetActive(true);
                newFish.GetComponent<Animator>().SetTrigger("left_fast");
            }

            int rndFishSprite = Random.Range(0, sprites_fishes.Length);
            newFish.GetComponent<Image>().sprite = sprites_fishes[rndFishSprite];

            // Each clone is destroyed after 20 s, so spawned fish do not pile up.
            Destroy(newFish, 20);
        }

        // Swipes are read only while a bite is open, which waitAndHocking sets and which the swipe
        // or waitAndIdle clears.
        if (isHocking == true)
        {
            if (Input.touches.Length > 0)
            {

                Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began)
                {
                    // Both axes are divided by Screen.width so that distances use one unit in both
                    // directions.
                    startPos = new Vector2(t.position.x / Screen.width,
                     t.position.y / Screen.width);
                    startTime = Time.time;
                }

                if (t.phase == TouchPhase.Ended)
                {
                    // Returning here also skips the arrow-key check for this frame.
                    if (Time.time - startTime > MAX_SWIPE_TIME)
                        return;

                    Vector2 endPos = new Vector2(t.position.x / Screen.width,
                                    t.position.y / Screen.width);

                    Vector2 swipe = new Vector2(endPos.x - startPos.x, endPos.y - startPos.y);
                    if (swipe.magnitude < MIN_SWIPE_DISTANCE)
                        return;


                    // Only an upward swipe hooks the fish. The flags close the bite window and
                    // make waitAndIdle skip the miss.
                    if (swipe.y > 0)
                    {
                        startFshing();
                        btn_stop.SetActive(true);
                        isSwiped = true;
                        isHocking = false;
                        hints.SetActive(false);
                        gm.playSE("se_swipe");
                    }
                }
            }

            // Repeats the swipe steps so the game can be played without touch.
            if (debugWithArrowKeys && Input.GetKeyDown(KeyCode.UpArrow))
            {
                startFshing();
                btn_stop.SetActive(true);
                isSwiped = true;
                isHocking = false;
                hints.SetActive(false);
                gm.playSE("se_swipe");
            }

        }
    }

    /// <summary>
    /// slider.game3Start copies currentFish from this controller, so waitAndHocking must have
    /// created it first. use_bait is called whatever the outcome.
    /// </summary>
    public void startFshing()
    {
        slider.game3Start();
        panelSlider.SetActive(true);
        panelBaitController.use_bait();
    }

    public void fishingSuccess()
    {
        Debug.Log("success");
        charaAnim.SetTrigger("success");
        isHocking = false;
        
        gm.playSE("se_clap");

        string text = string.Empty;
        // Fish pay conisOfFish times 1, 2 or 5 into both coins and score, e.g. 10 and a large fish
        // give 50. Bait results call add_bait instead.
        switch (currentFish.current_fish_type)
        {
            case FishType.small_fish:
                gm.setCoins(conisOfFish);
                handleScore(conisOfFish);
                text = "小魚（" + conisOfFish + "蚊）";
                break;
            case FishType.middle_fish:
                gm.setCoins(conisOfFish * 2);
                handleScore(conisOfFish * 2);
                text = "中魚（" + (conisOfFish * 2) + "蚊）";
                break;
            case FishType.large_fish:
                gm.setCoins(conisOfFish * 5);
                handleScore(conisOfFish * 5);
                text = "大魚（" + (conisOfFish * 5) + "蚊）";
                break;
            case FishType.bait_1:
                panelBaitController.add_bait(1);
                text = "魚餌 X 1";
                break;
            case FishType.bait_2:
                panelBaitController.add_bait(2);
                text = "魚餌 X 2";
                break;
        }

        txt_result.text = "你釣到 " + text;
        img_result.GetComponent<Image>().sprite = sprites_fishes[Random.Range(0, sprites_fishes.Length)];
        // The result image is scaled by fish size; bait results replace the random fish sprite
        // with sprite_bait.
        if (currentFish.current_fish_type == FishType.small_fish)
            img_result.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0);
        else if(currentFish.current_fish_type == FishType.middle_fish)
            img_result.gameObject.transform.localScale = new Vector3(1f, 1f, 0);
        else if (currentFish.current_fish_type == FishType.large_fish)
            img_result.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        else
        {
            img_result.GetComponent<Image>().sprite = sprite_bait;
            img_result.gameObject.transform.localScale = new Vector3(1f, 1f, 0);
        }
        // The loop waits here until confirmResult is called.
        result.SetActive(true);
    }

    public void backOnClick()
    {
        gm.playSE("se_confirm");
        SceneManager.LoadScene("Main");

        GameObject obj_canvas = GameObject.Find("Canvas");
        Destroy(obj_canvas);
    }

    public void settingOnClick()
    {
        // The settings panel is taken as the second child of the first child of the object named
        // Canvas, so that hierarchy order matters. Each click toggles it.
        obj_setting = GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).gameObject;
        gm.playSE("se_confirm");
        obj_setting.SetActive(!obj_setting.activeInHierarchy);
    }

    public void confirmResult()
    {
        gm.playSE("se_money");
        result.SetActive(false);
        // Coins were already passed to gm in fishingSuccess; this only refreshes the displays.
        controller_topBar.update_coins();
        panelBaitController.updateBaitUI();

        StartCoroutine(waitAndHideSlider());


    }

    public void fishingFail()
    {
        charaAnim.SetTrigger("fail");
        isHocking = false;
        gm.playSE("se_bad");

        StartCoroutine(waitAndHideSlider());
    }

    /// <summary>
    /// Shared ending for success and fail. After 2 s the panel hides, then the bait count decides
    /// between the end screen and the next bite. isSwiped is reset so waitAndIdle can detect a miss
    /// again.
    /// </summary>
    IEnumerator waitAndHideSlider()
    {
        yield return new WaitForSeconds(2);
        panelSlider.GetComponent<Animator>().SetTrigger("hide");
        charaAnim.SetTrigger("idle");


        if (panelBaitController.numOfBait <= 0)
        {
            Debug.Log("no bait!");
            countdownController.show_endGame(string.Empty);
        }
        else
        {
            isSwiped = false;
            do_start_game();
        }
    }

    public void start_game()
    {
        // Calls gm.setHearts(-1, false) before resetting score and refilling bait to
        // default_numOfBait.
        gm.setHearts(-1, false);
        obj_score.reset_score();
        controller_topBar.update_hearts();
        panelBaitController.numOfBait = default_numOfBait;
        panelBaitController.updateBaitUI();
        do_start_game();
    }

    private void do_start_game()
    {
        // Float Random.Range includes both ends, so the wait is 3 to 5 s.
        StartCoroutine(waitAndHocking(Random.Range(3f, 5f)));
    }

    IEnumerator waitAndHocking(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        charaAnim.SetTrigger("hocked");
        isHocking = true;
        hints.SetActive(true);
        Handheld.Vibrate();

        // Every bite gets a new fish, and its type is read here to choose the hook sound. Large
        // fish and any type other than small or middle pass 1.5f as an extra argument.
        currentFish = new MiniGame3Fish();

        if (currentFish.current_fish_type == FishType.small_fish)
        {
            gm.playSE("se_hock");
        }
        else if (currentFish.current_fish_type == FishType.middle_fish)
        {
            gm.playSE("se_hock");
        }
        else if (currentFish.current_fish_type == FishType.large_fish)
        {
            gm.playSE("se_hock", 1.5f);
        }
        else
        {
            gm.playSE("se_hock", 1.5f);
        }


        // With no swipe within 4 s, waitAndIdle counts a miss and schedules another bite without
        // using bait.
        StartCoroutine(waitAndIdle(4f));
    }


    IEnumerator waitAndIdle(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // A swipe sets isSwiped and clears isHocking, so either one alone prevents the miss.
        if (!isSwiped && isHocking)
        {
            charaAnim.SetTrigger("idle");
            isHocking = false;
            hints.SetActive(false);
            gm.playSE("se_miss");
            do_start_game();
        }
    }

    public Sprite[] sprites_fishes;

    public GameObject btn_stop;
    public Animator stopAnim;

    public void handleScore(int score)
    {
        // Score rises by the same amounts as the coins paid for fish.
        obj_score.change_score(score);
    }

    public Sprite sprite_bait;
}
