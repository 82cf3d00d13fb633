// 打地鼠：每次只有一隻地鼠出現，打中得 coinsOfMole 金幣，gameTime 秒後結束
using UnityEngine;
using UnityEngine.SceneManagement;

public class game1Controller : MonoBehaviour
{
    public GameManager gm;
    TopBarController controller_topBar;

    public CountdownController countdownController;
    public ScoreUIController obj_score;

    public GameObject[] moles;
    public GameObject hammer;

    public int coinsOfMole;
    public float gameTime;

    GameObject current_mole;
    // 地鼠出來了，可以打
    bool isHole;
    float time_left;

    private void Start()
    {
        // GameObject.Find only finds active objects, so controller_top, GM_start and bottom must
        // be active when this scene starts.
        controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();

        gm = GameObject.Find("GM_start").GetComponent<GameManager>();

        GameObject bottom = GameObject.Find("bottom");
        bottom.SetActive(false);

        // The track is switched only if another one is playing, so a bgm_mini that is already
        // playing does not restart.
        if (gm.bgm.clip.name != "bgm_mini")
            gm.playBGM("bgm_mini");

        // 地鼠換上小恐龍目前的造型
        foreach (GameObject mole in moles)
        {
            dada_sc dada = mole.GetComponent<dada_sc>();
            if (dada != null)
                dada.skinID = gm.playerData.current_style_id;
        }
    }

    /// <summary>
    /// time_left stays 0 until start_game, so Update is idle before a round. The countdown crosses
    /// zero once per round, and that frame hides every mole and shows the end screen.
    /// </summary>
    private void Update()
    {
        if (time_left <= 0)
            return;

        time_left -= Time.deltaTime;
        if (time_left <= 0)
        {
            isHole = false;
            foreach (GameObject mole in moles)
                mole.SetActive(false);
            countdownController.show_endGame(string.Empty);
        }
    }

    public void start_game()
    {
        gm.setHearts(-1, false);
        obj_score.reset_score();
        controller_topBar.update_hearts();
        time_left = gameTime;
        setTri();
    }

    // 下一隻地鼠隨機出現，不會是正要躲回去的那隻
    public void setTri()
    {
        // The loop exits only on a mole other than current_mole, so it needs at least two moles.
        // On the first call current_mole is null and any mole will do.
        GameObject next;
        do next = moles[Random.Range(0, moles.Length)];
        while (next == current_mole);
        current_mole = next;
        current_mole.SetActive(true);
        isHole = true;
    }

    public void setHoleFalse()
    {
        isHole = false;
    }

    public void moleOnClick()
    {
        // isHole lets each appearance pay at most once. With coinsOfMole = 5, one hit adds 5 coins
        // and 5 points, and later taps on the same mole add nothing.
        if (!isHole)
            return;

        isHole = false;
        hammer.transform.position = current_mole.transform.position;
        hammer.SetActive(true);

        gm.setCoins(coinsOfMole);
        obj_score.change_score(coinsOfMole);
        controller_topBar.update_coins();
    }

    public void backOnClick()
    {
        gm.playSE("se_confirm");
        // LoadScene does not finish within this call, so Find still sees the objects present now,
        // and the one named Canvas is destroyed explicitly.
        SceneManager.LoadScene("Main");

        GameObject obj_canvas = GameObject.Find("Canvas");
        Destroy(obj_canvas);
    }
}
