/*
 * Plays the first game of the mini-game menu. ToGame1 enters Main with a chosen heart count and
 * style, opens the game and keeps its controller in game; Up lists the moles active now and Path
 * builds the path that tap and send commands take. A round is started by tapping the tutorial
 * overlay tt, then btn_start, and then sending call_start_game to the countdown by hand. Moles are
 * then driven by the messages setFalse, show and do_show, and by waiting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGame1Tests : GameTest
{
    /// <summary>
    /// Set by ToGame1; every test calls it first.
    /// </summary>
    game1Controller game;

    // Main after the tutorial, then the mini-game menu's first game.
    void ToGame1(int hearts = 5, string style = "s0001")
    {
        PlayerData d = PastTutorial();
        d.heart = hearts;
        d.current_style_id = style;
        ToMain(d);
        Do("tap btn_game", "tap btn_minigame1");
        game = Find<game1Controller>("game1Controller");
    }

    /// <summary>
    /// Recomputed on each use, so it follows the moles after every command; Up[0] throws when none
    /// is up.
    /// </summary>
    GameObject[] Up { get { return game.moles.Where(m => m.activeSelf).ToArray(); } }

    /// <summary>
    /// A mole named m in hole h gives holes/h/m.
    /// </summary>
    static string Path(GameObject mole) { return "holes/" + mole.transform.parent.name + "/" + mole.name; }

    static string TextOf(string path) { return Find<Text>(path).text; }

    [Fact]
    public void EnteringKeepsTheTopBarAndTheTutorialSavesItsFirstRun()
    {
        ToGame1();
        Assert.Equal("MiniGame_1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("controller_top"));
        Assert.Null(GameObject.Find("bottom"));
        Assert.Equal("bgm_mini", Gm.bgm.clip.name);
        Assert.Empty(Up);
        // Dismissing the overlay once saves is_firstGame1.
        Do("tap tt");
        Assert.Null(GameObject.Find("tt"));
        Assert.True(Saved.is_firstGame1);
    }

    [Fact]
    public void ARoundPaysItsHitsAndEndsOnItsOwn()
    {
        ToGame1(1);
        // A score set before starting must be reset to 0 when the round starts.
        game.obj_score.change_score(30);
        Do("tap tt", "tap btn_start");
        Assert.Equal("start", Find<Animator>("countdown").lastTrigger);
        Do("send countdown call_start_game");
        // Starting spends a heart, here the only one.
        Assert.Equal(0, Saved.heart);
        Assert.Equal("0", TextOf("score"));
        GameObject mole = Assert.Single(Up);

        // A hit puts the hammer on the mole and adds 10 points and 10 coins, saved and shown.
        Do("tap " + Path(mole));
        Assert.True(game.hammer.activeSelf);
        Assert.Equal(mole.transform.position, game.hammer.transform.position);
        Assert.Equal("10", TextOf("score"));
        Assert.Equal(510, Saved.coins);
        Assert.Equal("510", TextOf("lab_money"));
        Do("send hammer disable");
        Assert.False(game.hammer.activeSelf);

        // The hit mole goes down and shows the next one; two seconds on, a single different mole
        // is up.
        Do("send " + Path(mole) + " setFalse", "send " + Path(mole) + " show", "wait 2");
        Assert.NotSame(mole, Assert.Single(Up));
        // Thirty seconds in all since the start: the round ends by itself with the end trigger and
        // bell, and no mole stays up.
        Do("wait 28");
        Assert.Equal("end", Find<Animator>("countdown").lastTrigger);
        Assert.Equal("se_endBell", Gm.se.clip.name);
        Assert.Empty(Up);
    }

    [Fact]
    public void OnlyAMoleThatIsUpScores()
    {
        ToGame1();
        Do("tap tt", "tap btn_start", "send countdown call_start_game");
        GameObject mole = Up[0];
        // Once the hammer is hidden, a second tap on the same mole gives nothing.
        Do("tap " + Path(mole), "send hammer disable", "tap " + Path(mole));
        Assert.Equal("10", TextOf("score"));
        Assert.False(game.hammer.activeSelf);

        // The next mole is never the one going down, so one is always up; one going down doesn't score.
        UnityEngine.Random.InitState(1);
        for (int i = 0; i < 60; i++)
        {
            // Assert.Single checks that exactly one mole is up on every pass.
            string path = Path(Assert.Single(Up));
            // The skinned mole is sent on with do_show; any other is tapped after setFalse, while
            // going down, which must not score.
            if (Up[0].GetComponent<dada_sc>() != null) Do("send " + path + " do_show");
            else Do("send " + path + " setFalse", "tap " + path, "send " + path + " show");
        }
        Assert.Equal("10", TextOf("score"));
    }

    [Fact]
    public void TheSkinnedMoleWearsThePetsStyle()
    {
        ToGame1(5, "s0002");
        Do("tap tt", "tap btn_start", "send countdown call_start_game");
        // Up to forty moles are shown until the skinned one is up.
        for (int i = 0; i < 40 && Up[0].GetComponent<dada_sc>() == null; i++)
            Do("send " + Path(Up[0]) + " show");
        GameObject dada = Up[0];
        Assert.Equal("s0002", dada.GetComponent<dada_sc>().skinID);
        // Assert.Same shows the mole uses the sprite loaded for the player's style s0002.
        Assert.Same(Resources.Load<Sprite>("UI/MiniGame/game1/character/s0002/dada"), dada.GetComponent<Image>().sprite);

        // It hands on to the next mole within two seconds and hides.
        dada.SendMessage("show");
        Do("wait 2.1");
        Assert.False(dada.activeSelf);
        Assert.Single(Up);
    }
}
