/*
 * Whack-a-mole. A round brings one mole at a time up in a random hole; when a mole's appearance
 * ends (its show) the next one comes up. A tap on the mole that is up swings the hammer there and
 * pays coinsOfMole. After gameTime seconds the moles are hidden and the round ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game1Controller : MonoBehaviour
{
    public GameManager gm;
    TopBarController controller_topBar;

    public CountdownController countdownController;
    public ScoreUIController obj_score;

    // Every mole of every hole, hidden until it comes up.
    public GameObject[] moles;
    public GameObject hammer;

    public int coinsOfMole;
    public float gameTime;

    GameObject current_mole;
    // True while the current mole is up in its hole and can be hit.
    bool isHole;
    float time_left;

    private void Start()
    {
        controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();

        gm = GameObject.Find("GM_start").GetComponent<GameManager>();

        GameObject bottom = GameObject.Find("bottom");
        bottom.SetActive(false);

        if (gm.bgm.clip.name != "bgm_mini")
            gm.playBGM("bgm_mini");

        // The skinned mole wears the pet's current clothes.
        foreach (GameObject mole in moles)
        {
            dada_sc dada = mole.GetComponent<dada_sc>();
            if (dada != null)
                dada.skinID = gm.playerData.current_style_id;
        }
    }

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

    // The next mole comes up in a random hole: not the mole calling this, which hides itself after.
    public void setTri()
    {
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
        SceneManager.LoadScene("Main");

        GameObject obj_canvas = GameObject.Find("Canvas");
        Destroy(obj_canvas);
    }
}
