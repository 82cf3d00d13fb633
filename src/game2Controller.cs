// 接食物：任務是接住 task_num 個 food_(task_type + 1)，時間到就檢查有沒有完成任務
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class game2Controller : MonoBehaviour
{
    public GameManager gm;
    TopBarController controller_topBar;

    /// <summary>
    /// task_type is an index into foods; task_num is how many of that food the basket must catch.
    /// </summary>
    public int task_type;
    public int task_num;
    public Text txt_task;
    public Image img_task;

    public ScoreUIController obj_score;
    public CountdownController countdownController;

    public GameObject[] foods;
    public GameObject boom;

    public float game_time = 30f;
    public float drop_interval = 0.5f;

    void Start()
    {
        controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();

        gm = GameObject.Find("GM_start").GetComponent<GameManager>();

        GameObject bottom = GameObject.Find("bottom");
        bottom.SetActive(false);

        if (gm.bgm.clip.name != "bgm_mini")
            gm.playBGM("bgm_mini");
    }

    public void game2task()
    {
        // Integer Random.Range excludes its maximum. With 5 foods, task_type falls in 0–4 and
        // task_num in 3–7.
        task_type = Random.Range(0, foods.Length);
        task_num = Random.Range(3, 8);
        txt_task.text = "接住 " + task_num + " 個";
        img_task.sprite = foods[task_type].GetComponent<SpriteRenderer>().sprite;
    }

    public void start_game()
    {
        gm.setHearts(-1, false);
        obj_score.reset_score();
        controller_topBar.update_hearts();
        // The basket is driven through static members of basketController. Its task_count is what
        // the timeout compares against task_num.
        basketController.setMove();
        basketController.setCount();
        time_left = game_time;
        // time_drop starts at 0, so the first item falls on the first frame. After that one falls
        // every drop_interval: with 0.5 s over 30 s, that is about 60 items.
        time_drop = 0;
    }

    float time_left;
    float time_drop;
    void Update()
    {
        // time_left stays 0 until start_game, and reaching 0 ends the round in the same frame, so
        // no item drops before a round or after it.
        if (time_left <= 0)
            return;

        time_left -= Time.deltaTime;
        if (time_left <= 0)
        {
            // 籃子停住，之後掉下來的都不算
            basketController.moveable = false;
            countdownController.show_endGame(basketController.task_count >= task_num ? "success" : "fail");
            return;
        }

        time_drop -= Time.deltaTime;
        if (time_drop <= 0)
        {
            time_drop = drop_interval;
            // 六個裡面有一個是炸彈
            int rnd = Random.Range(0, foods.Length + 1);
            GameObject drop = Instantiate(rnd < foods.Length ? foods[rnd] : boom);
            // corner is the screen's top-right corner in world space. Items spawn 1 unit above the
            // top edge at an x spread evenly around world 0, which spans the screen only while the
            // camera is centred at x = 0.
            Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            drop.transform.position = new Vector3(Random.Range(-corner.x, corner.x), corner.y + 1f, 0);
            // Each dropped item is destroyed 3 seconds later, whether or not it was caught.
            Destroy(drop, 3);
        }
    }

    public void handleScore(int score)
    {
        // The same amount goes to the player's coins and to this round's score.
        gm.setCoins(score);
        obj_score.change_score(score);
        controller_topBar.update_coins();
    }

    public void backOnClick()
    {
        gm.playSE("se_confirm");
        SceneManager.LoadScene("Main");

        // The scene change completes later, so this Find still reaches the current Canvas.
        GameObject obj_canvas = GameObject.Find("Canvas");
        Destroy(obj_canvas);
    }
}
