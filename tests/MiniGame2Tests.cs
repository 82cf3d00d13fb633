/*
 * Drives the second mini-game through the shared test base. Each test enters the scene with
 * ToGame2 and then taps, sends messages, moves the pointer and steps frames, checking scene
 * objects, sounds, score and saved data. ToGame2 must run before Catch or Score, since it fills
 * the game and basket fields they read. Catch puts a prefab copy on the basket and steps one frame
 * so the contact is resolved. Falling finds whatever is dropping. The basket's moveable and
 * task_count are static on basketController, so tests set them directly.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGame2Tests : GameTest
{
    /// <summary>
    /// Null until ToGame2 runs.
    /// </summary>
    game2Controller game;
    basketController basket;

    // Main after the tutorial, then the mini-game menu's second game.
    void ToGame2()
    {
        ToMain(PastTutorial());
        Do("tap btn_game", "tap btn_minigame2");
        // Looked up only after the taps, because these objects exist in the mini-game scene and
        // not in Main.
        game = Find<game2Controller>("game2Controller");
        basket = Find<basketController>("basket");
    }

    // A copy of the prefab placed on the basket: it is caught at the next physics step.
    GameObject Catch(GameObject prefab)
    {
        GameObject drop = UnityEngine.Object.Instantiate(prefab);
        drop.transform.position = basket.transform.position;
        // The frame lets the contact fire before the caller checks. A caught copy is already
        // destroyed, which callers test with Assert.False through Unity's destroyed-object check.
        Engine.Frame();
        return drop;
    }

    static Rigidbody2D[] Falling()
    {
        // Only dynamic bodies count, so non-dynamic ones are left out. An empty result means
        // nothing is dropping, which the end-of-round test relies on.
        return System.Array.FindAll(UnityEngine.Object.FindObjectsOfType<Rigidbody2D>(), b => b.bodyType == RigidbodyType2D.Dynamic);
    }

    /// <summary>
    /// Reads through game, so it needs ToGame2 first.
    /// </summary>
    int Score { get { return game.obj_score.score; } }

    [Fact]
    public void EnteringKeepsTheTopBarSizesTheWallsAndTheTutorialSaves()
    {
        ToGame2();
        Assert.Equal("MiniGame_2", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("controller_top"));
        Assert.Null(GameObject.Find("bottom"));
        Assert.Equal("bgm_mini", Gm.bgm.clip.name);
        // The field's sprite is 1x1 pixels.
        Assert.Equal(new Vector2(0, 100), Find<BoxCollider2D>("wall_top").offset);
        Assert.Equal(new Vector2(0, 109.5f), Find<BoxCollider2D>("wall_down").offset);
        Assert.Equal(new Vector2(-0.5f, 0), Find<BoxCollider2D>("wall_left").offset);
        Assert.Equal(new Vector2(0.5f, 0), Find<BoxCollider2D>("wall_right").offset);
        // A field 400 wide and 200 tall: the top and bottom are as wide, the sides as tall.
        Find<Image>("field").sprite = Sprite.Create(null, new Rect(0, 0, 400, 200), Vector2.zero);
        // Start is sent again to each wall so it resizes its collider from the new sprite; without
        // it the sizes asserted below would not follow the 400x200 rect.
        foreach (string wall in new[] { "wall_top", "wall_down", "wall_left", "wall_right" }) GameObject.Find(wall).SendMessage("Start");
        Assert.Equal(new Vector2(400, 1), Find<BoxCollider2D>("wall_top").size);
        Assert.Equal(new Vector2(400, 1), Find<BoxCollider2D>("wall_down").size);
        Assert.Equal(new Vector2(1, 200), Find<BoxCollider2D>("wall_left").size);
        // Tapping the tutorial overlay removes it and records is_firstGame2 in the save.
        Do("tap tt");
        Assert.Null(GameObject.Find("tt"));
        Assert.True(Saved.is_firstGame2);
    }

    [Fact]
    public void TheTaskShowsThenTheRoundTakesAHeartAndResetsTheBasket()
    {
        ToGame2();
        // Left over from a round that ended frozen.
        basketController.moveable = false;
        basketController.task_count = 9;
        game.obj_score.change_score(7);
        // Start opens the task panel with a random count in 3..7 and a food kind before the round
        // begins.
        Do("tap tt", "tap btn_start");
        Assert.InRange(game.task_num, 3, 7);
        Assert.Equal("接住 " + game.task_num + " 個", Find<Text>("task/txt_task").text);
        // task_type is zero-based while the food sprites are numbered from 1, so task_type 1 shows
        // food_2.
        Assert.Equal("food_" + (game.task_type + 1), Find<Image>("task/img_task").sprite.name);
        Do("tap task");
        Assert.Null(GameObject.Find("task"));
        Assert.Equal("start", Find<Animator>("countdown").lastTrigger);
        // call_start_game begins the round. It takes one heart (5 to 4, greying heart5), zeros the
        // score and resets the static basket state set above.
        Do("send countdown call_start_game");
        Assert.Equal(4, Saved.heart);
        Assert.Equal("heart_gray", Find<Image>("heart5").sprite.name);
        Assert.Equal("0", Find<Text>("score").text);
        Assert.True(basketController.moveable);
        Assert.Equal(0, basketController.task_count);
    }

    [Fact]
    public void TheBasketFollowsThePointerCatchesFoodAndABombFreezesIt()
    {
        ToGame2();
        // Hiding the effect overlay and calling setMove and setCount put the basket in play
        // without a round.
        Do("tap tt", "send effect hide_self");
        basketController.setMove();
        basketController.setCount();
        Assert.Null(GameObject.Find("effect"));
        Do("mouse 5000 0");
        // Screen x 540 is world x 0 and 192 pixels make one unit, as the later pointer moves use,
        // so the edge is 540 / 192 = 2.8125 minus 0.005, which is 2.8075. The far pointer values
        // clamp to it.
        float edge = 540f * 10f / 1920f - 0.005f;
        Assert.Equal(edge, basket.transform.position.x, 3);
        // suimui moves with the basket's x.
        Assert.Equal(edge, GameObject.Find("suimui").transform.position.x, 3);
        Do("mouse -5000 0");
        Assert.Equal(-edge, basket.transform.position.x, 3);
        Do("mouse 540 0");
        Assert.Equal(0f, basket.transform.position.x, 3);

        // One drop in this round (a food_2 near the middle with this seed), caught by moving under it.
        Do("tap btn_start", "tap task");
        // A 100 s drop interval keeps the round from spawning another drop, so Falling()[0] is the
        // one food.
        game.drop_interval = 100f;
        Random.InitState(42);
        Do("send countdown call_start_game");
        // Forced after the round starts, so food_2 becomes the task food and the catch raises
        // task_count.
        game.task_type = 1;
        int score = Score;
        GameObject food = Falling()[0].gameObject;
        Assert.Equal("food_2", food.tag);
        float x = food.transform.position.x;
        // A food at x = 0.5 puts the pointer at 540 + 96 = 636. The 1.5 s wait lets it fall into
        // the basket.
        Do("mouse " + (540f + 192f * x) + " 0", "wait 1.5");
        Assert.False(food);
        Assert.Equal("se_food", Gm.se.clip.name);
        Assert.Equal(score + 1, Score);
        Assert.Equal(1, basketController.task_count);

        Catch(game.boom);
        Assert.Equal("se_boom", Gm.se.clip.name);
        // The bomb takes 5: the score went to score + 1 with the food, then to score - 4.
        Assert.Equal(score - 4, Score);
        Assert.Equal("boom", basket.anim.lastTrigger);
        // While frozen the basket stays and what touches it is removed unscored.
        Do("mouse 0 0");
        Assert.False(Catch(game.foods[1]));
        Assert.Equal(score - 4, Score);
        // The basket has stayed where it caught the food, although the pointer moved to 0.
        Assert.Equal(x, basket.transform.position.x, 3);
        Do("wait 1.6");
        Assert.False(basketController.moveable);
        Do("wait 0.5");
        Assert.Equal("recover", basket.anim.lastTrigger);
        // After recovering, the basket jumps to the pointer, last set at screen 0, which is world
        // -edge.
        Assert.Equal(-edge, basket.transform.position.x, 3);
    }

    [Fact]
    public void TheRoundEndsWithTheTaskResultAndPaysAgainAfterTheAd()
    {
        ToGame2();
        Do("tap tt", "tap btn_start", "tap task", "send countdown call_start_game");
        // A count of 1000 cannot be met, so the round ends in fail.
        game.task_num = 1000;
        Do("wait 5");
        Assert.Contains(Falling(), b => b.transform.position.y > 0);
        // About 29.6 s in, the countdown still shows start. The end trigger comes by 30.1 s, with
        // the fail result, the end bell and a frozen basket.
        Do("wait 24.6");
        Assert.Equal("start", Find<Animator>("countdown").lastTrigger);
        Do("wait 0.5");
        Assert.Equal("end", Find<Animator>("countdown").lastTrigger);
        Assert.Equal("fail", Find<Animator>("result").lastTrigger);
        Assert.Equal("se_endBell", Gm.se.clip.name);
        Assert.False(basketController.moveable);
        Do("wait 3");
        Assert.Empty(Falling());

        int coins = Saved.coins, score = Score;
        // Two taps pay once. Coins rise by the score, the score doubles, and the second tap meets
        // a button that is no longer interactable.
        Do("tap countdown/dbCoins", "tap countdown/dbCoins");
        Assert.Equal(coins + score, Saved.coins);
        Assert.Equal(2 * score, Score);
        Assert.Contains("not interactable", output.ToString());

        // A task met, in a short round.
        Do("tap btn_start", "tap task");
        // A one-second round with a task of 0 counts as met.
        game.game_time = 1;
        game.task_num = 0;
        Do("send countdown call_start_game", "wait 1");
        Assert.Equal("success", Find<Animator>("result").lastTrigger);

        // This round's ad fails; it loads late and pays once in the next round.
        InterstitialAd.noFill = true;
        Gm.RequestInterstitial();
        // This round's dbCoins tap, made while the ad failed, pays nothing more. The round that
        // follows gets a score set to check the payout against.
        Do("tap countdown/dbCoins", "tap btn_start", "tap task", "send countdown call_start_game", "wait 1");
        game.obj_score.change_score(7);
        InterstitialAd.noFill = false;
        // Loading the ad after that round started lets its single dbCoins tap add coins equal to
        // the current score.
        Gm.interstitial.LoadAd(new AdRequest.Builder().Build());
        coins = Saved.coins;
        score = Score;
        Do("tap countdown/dbCoins");
        Assert.Equal(coins + score, Saved.coins);
    }

    [Fact]
    public void FoodScoresByTagAndOnlyTheTaskFoodCounts()
    {
        ToGame2();
        basketController.setMove();
        basketController.setCount();
        Do("tap tt");
        // Task type 4 makes foods[4] the task food, so only the last catch raises task_count.
        game.task_type = 4;
        int coins = Gm.playerData.coins;
        // foods[0] to foods[3] score 1 each and foods[4] scores 3. The coins rise by the same
        // total, 1 + 1 + 1 + 1 + 3 = 7, as do the saved coins and the money label.
        int[] points = { 1, 1, 1, 1, 3 };
        for (int i = 0; i < 5; i++)
        {
            int score = Score;
            Catch(game.foods[i]);
            Assert.Equal(points[i], Score - score);
        }
        Assert.Equal(coins + 7, Saved.coins);
        Assert.Equal((coins + 7).ToString(), Find<Text>("lab_money").text);
        Assert.Equal(1, basketController.task_count);
    }
}
