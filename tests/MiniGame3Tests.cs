/*
 * Plays the third mini-game, fishing with baits, through the shared test base. ToGame3 opens Main
 * past the tutorial with a chosen heart count and enters the game, filling the game field every
 * test reads. RunUntil steps frames at 60 per second until a condition holds or a time limit
 * passes, and returns the simulated time spent. Tests use it both to wait for bites and to measure
 * how long something lasts. StartRound dismisses the tutorial, presses start and sends
 * call_start_game, after which tests drive the slider and the bait and result panels.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MiniGame3Fish;

public class MiniGame3Tests : GameTest
{
    game3Controller game;

    // Main after the tutorial, then the mini-game menu's third game.
    void ToGame3(int hearts = 5)
    {
        PlayerData d = PastTutorial();
        // Set before Main opens, so a test can start with no heart at all.
        d.heart = hearts;
        ToMain(d);
        Do("tap btn_game", "tap btn_minigame3");
        game = Find<game3Controller>("game3Controller");
    }

    static float RunUntil(Func<bool> done, float max)
    {
        float t = 0;
        // Each frame counts as 1/60 s, so a condition first true after 180 frames returns 3.0. If
        // it never holds, the loop stops at max and returns about max.
        for (; !done() && t < max; t += 1f / 60f) Engine.Frame();
        return t;
    }

    static string TextOf(string path) { return Find<Text>(path).text; }

    void StartRound()
    {
        Do("tap tt", "tap btn_start", "send countdown call_start_game");
    }

    [Fact]
    public void EnteringHidesTheBottomBarAndShowsTheBaits()
    {
        ToGame3();
        Assert.Equal("MiniGame_3", SceneManager.GetActiveScene().name);
        // Reached through Canvas because GameObject.Find does not return inactive objects.
        Assert.False(GameObject.Find("Canvas").transform.Find("bottom").gameObject.activeSelf);
        Assert.Equal("bgm_mini", Gm.bgm.clip.name);
        Assert.True(Gm.bgm.isPlaying);
        Assert.Equal("5", TextOf("panel_bait"));
        Do("tap tt");
        Assert.Null(GameObject.Find("tt"));
    }

    [Fact]
    public void ARoundTakesAHeartAndResetsScoreAndBaits()
    {
        ToGame3();
        // Changed before the round so that the reset made by call_start_game can be seen.
        game.obj_score.change_score(30);
        game.panelBaitController.numOfBait = 1;
        Do("tap tt", "tap btn_start");
        Assert.Equal("start", Find<Animator>("countdown").lastTrigger);
        Do("send countdown playSE_readyGO");
        Assert.Equal("se_ready_go", Gm.se.clip.name);
        Do("send countdown call_start_game");
        Assert.Equal(4, Saved.heart);
        Assert.Equal("0", TextOf("score"));
        Assert.Equal("5", TextOf("panel_bait"));
    }

    [Fact]
    public void WithNoHeartTheRoundIsRefusedAndAnAdGivesOne()
    {
        ToGame3(0);
        Do("tap tt", "tap btn_start");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        // With no heart, start plays se_wrong and never triggers the countdown.
        Assert.Null(Find<Animator>("countdown").lastTrigger);
        Do("tap btn_ad_cancel");
        Assert.Null(GameObject.Find("win_heart"));

        // With no fill, confirming the ad shows the no-ad prefab, plays se_wrong and gives no
        // heart.
        InterstitialAd.noFill = true;
        Gm.RequestInterstitial();
        Do("tap btn_start", "tap btn_ad_confirm");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.NotNull(GameObject.Find("prefab_noAd(Clone)"));
        Assert.Equal(0, Gm.playerData.heart);

        InterstitialAd.noFill = false;
        Gm.RequestInterstitial();
        Do("tap btn_start", "tap btn_ad_confirm");
        // With an ad loaded, confirming gives one heart and closes win_heart.
        Assert.Equal(1, Saved.heart);
        Assert.Null(GameObject.Find("win_heart"));
    }

    [Fact]
    public void FishingPaysAndTheRoundEndsWithoutBait()
    {
        ToGame3();
        StartRound();
        float bite = RunUntil(() => game.hints.activeSelf, 6f);
        // The first bite, shown by hints, comes between 2.9 and 5 s into the round.
        Assert.InRange(bite, 2.9f, 5f);
        Assert.Equal("se_hock", Gm.se.clip.name);
        // Fixed to small fish so the prize is known: 10 coins on top of the starting 500.
        game.currentFish.current_fish_type = FishType.small_fish;
        // A swipe from y 400 to 1400 hooks the fish, uses one bait (5 to 4) and shows the stop
        // button.
        Do("touch 540 400 540 1400");
        Assert.Equal("se_swipe", Gm.se.clip.name);
        Assert.Equal("4", TextOf("panel_bait"));
        Assert.True(game.btn_stop.activeSelf);

        // Stopped inside the band (clear of its edges and of the turns at either end).
        Game3Slider s = game.slider;
        // The handle must sit 0.03 inside the band and inside 0.15..0.85. With a band of 0.4..0.7,
        // for example, it waits for a value between 0.43 and 0.67.
        RunUntil(() => s.Slider.value > Math.Max(s.Image_Red2.fillAmount, 0.15f) + 0.03f && s.Slider.value < Math.Min(s.Image_Blue.fillAmount, 0.85f) - 0.03f, 5f);
        Do("tap btn_stop");
        Assert.Equal("你釣到 小魚（10蚊）", TextOf("txt_result"));
        Assert.Equal("10", TextOf("score"));
        Assert.Equal(510, Saved.coins);
        Do("tap btn_result");
        Assert.Equal("se_money", Gm.se.clip.name);
        Assert.Equal("510", TextOf("lab_money"));

        // A bite left alone is missed and costs no bait.
        RunUntil(() => game.hints.activeSelf, 8f);
        // A bite left alone lasts about 4 s, checked to one decimal place.
        Assert.Equal(4f, RunUntil(() => !game.hints.activeSelf, 5f), 1);
        Assert.Equal("se_miss", Gm.se.clip.name);
        Assert.Equal(4, game.panelBaitController.numOfBait);

        // The last bait, stopped outside the band: the round ends and no fish bites again.
        game.panelBaitController.numOfBait = 1;
        RunUntil(() => game.hints.activeSelf, 6f);
        // The up arrow key hooks here in place of a swipe.
        Do("key UpArrow");
        // Waits until the handle is more than 0.05 outside the band on either side.
        RunUntil(() => s.Slider.value < s.Image_Red2.fillAmount - 0.05f || s.Slider.value > s.Image_Blue.fillAmount + 0.05f, 5f);
        // Stopping outside the band pays nothing, and within 2.1 s the round has ended.
        Do("tap btn_stop", "wait 2.1");
        Assert.Equal(510, Saved.coins);
        Assert.Equal("end", Find<Animator>("countdown").lastTrigger);
        Assert.Equal("se_endBell", Gm.se.clip.name);
        Assert.Equal("hide", game.panelSlider.GetComponent<Animator>().lastTrigger);
        // hideSelf is what deactivates the panel after its hide trigger.
        Do("send panel_slider hideSelf");
        Assert.False(game.panelSlider.activeSelf);
        // With no bait left, 10 s pass with no further bite.
        Do("wait 10");
        Assert.False(game.hints.activeSelf);

        // With isCheat the coins double with no ad.
        Gm.isCheat = true;
        Do("tap countdown/dbCoins");
        // The score of 10 doubles to 20 and the coins go from 510 to 520.
        Assert.Equal(520, Saved.coins);
        Assert.Equal("20", TextOf("score"));
    }

    [Fact]
    public void FishSwimDaidaiHidesAndTheSettingPageToggles()
    {
        ToGame3();
        // A fixed seed makes the fish spawns repeatable.
        UnityEngine.Random.InitState(3);
        Do("tap tt", "wait 2");
        GameObject first = game.fishes.transform.GetChild(0).gameObject;
        Assert.NotNull(first.GetComponent<Animator>().lastTrigger);
        Do("wait 19.5");
        // The first fish, triggered by 2 s, still exists at 21.5 s and is gone by 22 s.
        Assert.True(first);
        Do("wait 0.5");
        Assert.False(first);
        // Only checks that daidai showed before the 2000 s limit.
        Assert.InRange(RunUntil(() => game.daidai.activeSelf, 2000f), 0f, 1999f);
        Do("send daidai hideSelf");
        Assert.False(game.daidai.activeSelf);

        Do("tap btn_setting_game3");
        Assert.NotNull(GameObject.Find("page_setting"));
        Do("tap btn_setting_game3");
        Assert.Null(GameObject.Find("page_setting"));
    }

    [Fact]
    public void EachFishKindPaysItsPrize()
    {
        ToGame3();
        // A fresh fish object whose kind each case can set.
        game.currentFish = new MiniGame3Fish();
        var pays = new[] { (FishType.small_fish, 10, 0, "小魚（10蚊）"), (FishType.middle_fish, 20, 0, "中魚（20蚊）"),
            (FishType.large_fish, 50, 0, "大魚（50蚊）"), (FishType.bait_1, 0, 1, "魚餌 X 1"), (FishType.bait_2, 0, 2, "魚餌 X 2") };
        foreach (var (kind, coins, baits, text) in pays)
        {
            int before = Gm.playerData.coins, score = game.obj_score.score, bait = game.panelBaitController.numOfBait;
            game.currentFish.current_fish_type = kind;
            // Fish kinds pay coins and add the same amount to the score. Bait kinds add baits and
            // pay no coins.
            game.fishingSuccess();
            Assert.Equal(coins, Gm.playerData.coins - before);
            Assert.Equal(coins, game.obj_score.score - score);
            Assert.Equal(baits, game.panelBaitController.numOfBait - bait);
            Assert.Equal("你釣到 " + text, game.txt_result.text);
        }
        // Each kind bites at its own rate in 100: 30, 10, 5 and 3, and small fish the remaining 52.
        UnityEngine.Random.InitState(1);
        // 2000 draws give 20 per point of rate, and each count must fall within 60 of that. Middle
        // fish at 30 in 100, for example, must land in 540..660.
        var bites = Enumerable.Range(0, 2000).Select(_ => new MiniGame3Fish().current_fish_type).ToList();
        foreach (var (kind, rate) in new[] { (FishType.small_fish, 52), (FishType.middle_fish, 30), (FishType.large_fish, 10), (FishType.bait_1, 5), (FishType.bait_2, 3) })
            Assert.InRange(bites.Count(f => f == kind), rate * 20 - 60, rate * 20 + 60);
    }

    [Fact]
    public void TheStopCountsOnlyInsideTheBandOfTheFishKind()
    {
        ToGame3();
        Game3Slider s = game.slider;
        game.currentFish = new MiniGame3Fish();
        var widths = new[] { (FishType.small_fish, 0.3f), (FishType.middle_fish, 0.2f), (FishType.large_fish, 0.15f), (FishType.bait_1, 0.15f), (FishType.bait_2, 0.1f) };
        foreach (var (kind, width) in widths)
        {
            game.currentFish.current_fish_type = kind;
            // game3Start lays out the band for the current kind. Its width is the blue fill minus
            // the red2 fill.
            s.game3Start();
            Assert.Equal(width, s.Image_Blue.fillAmount - s.Image_Red2.fillAmount, 3);
            // Small fish, 0.3 wide, may start red2 anywhere from 0.01 to 0.68.
            Assert.InRange(s.Image_Red2.fillAmount, 0.01f, 0.98f - width);
        }
        game.currentFish.current_fish_type = FishType.small_fish;
        game.panelSlider.SetActive(true);
        foreach (bool inside in new[] { false, true })
        {
            s.game3Start();
            // One fixed step moves the handle down by 1/60 before the stop is judged.
            s.Slider.value = s.Image_Blue.fillAmount + 1f / 60f + (inside ? -0.01f : 0.01f);
            s.stopClick();
            // The frame runs the step in which the stop is judged and charaAnim gets its trigger.
            Engine.Frame();
            Assert.Equal(inside ? "success" : "fail", game.charaAnim.lastTrigger);
        }
    }
}
