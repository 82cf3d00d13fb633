/*
 * Drives the Main room through GameTest's helpers: most tests write a save with Player, enter with
 * ToMain, tap or send commands, and then check scene objects, labels, the last sound played and
 * the save file that Saved rereads. Some tests fix randomness with Random.InitState, and some
 * branch on the real clock hour, since the game's events and the window follow it. A few switch
 * CultureInfo to German to show that numbers read from data do not follow the culture. NextEvent
 * re-enters the room on demand so the event roll can be sampled many times.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

public class MainTests : GameTest
{
    // A save past the tutorial whose last event (free_roam) is recent, so no new event is rolled.
    PlayerData Player(int coins = 500, int exp = 0, int heart = 5, int hungry = 100)
    {
        // Defaults of 500 coins and hunger 100 are what later checks count from, as 480 after one
        // 20-coin meal.
        PlayerData d = PastTutorial();
        d.coins = coins;
        d.exp = exp;
        d.heart = heart;
        d.hungry = hungry;
        return d;
    }

    /// <summary>
    /// Text of the Text component at that path; it throws if the path is not found.
    /// </summary>
    static string Label(string path) { return Find<Text>(path).text; }

    [Fact]
    public void EnteringMainBuildsTheRoomPlacesSuimuiAndDrawsTheTopBar()
    {
        // Odd values on purpose: 170 exp must show LV 1 with 20/150, so 150 of it went to the
        // first level, and 12345 coins must show a thousands comma.
        ToMain(Player(coins: 12345, exp: 170, heart: 3, hungry: 40));
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // The room's tile layer is expected to hold 240 tiles, some of the default wall and floor
        // styles.
        Assert.Equal(240, GameObject.Find("Map/lv4").transform.childCount);
        string[] tiles = GameObject.Find("Map/lv4").transform.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name).Distinct().ToArray();
        Assert.Contains("wall_1_r0013", tiles);
        Assert.Contains("floor_1_r0015", tiles);
        string[] items = GameObject.Find("Map/map_items").transform.Cast<Transform>().Select(t => t.name).ToArray();
        // Furniture is compared in order, so a change in placing order fails here.
        Assert.Equal(new[] { "teapot_r0009(Clone)", "sofa_r0005(Clone)", "bed_r0011(Clone)", "door_r0001(Clone)", "tortoise(Clone)", "wall_decoration_1(Clone)", "Window_day_r0003(Clone)", "wall_decoration_2_r0007(Clone)" }, items);
        Assert.True(Gm.bgm.isPlaying);
        Assert.Equal("bgm_main", Gm.bgm.clip.name);
        // Assert.Equal uses Vector3.Equals, an exact match, unlike the == checks used elsewhere.
        Assert.Equal(new Vector3(2f, -9f, 0f), GameObject.Find("suimui").transform.position);
        Assert.Equal(Gm.event_position, GameObject.Find("Main Camera").transform.position);
        Assert.Equal("LV 1", Label("lab_lv"));
        Assert.Equal("20/150", Label("lab_exp"));
        Assert.Equal("40%", Label("lab_hungry"));
        Assert.Equal("hungry_bar_40", Find<Image>("img_hungryProgress").sprite.name);
        Assert.Equal("12,345", Label("lab_money"));
        // Three hearts: heart3 is the last pink one, heart4 the first gray one.
        Assert.Equal("heart_pink", Find<Image>("heart3").sprite.name);
        Assert.Equal("heart_gray", Find<Image>("heart4").sprite.name);
        // PastTutorial has just set lastRecoveryTime, so the countdown to the next heart reads
        // 30:00 or, a second later, 29:xx.
        Assert.Matches(@"^(29|30):\d\d$", Label("lab_time"));
    }

    [Fact]
    public void ResumingRecountsHeartsAndHunger()
    {
        ToMain(Player(heart: 2));
        Assert.Equal("heart_gray", Find<Image>("heart4").sprite.name);
        // 61 minutes since the last recovery is expected to give two hearts, 2 to 4, at one each
        // 30 minutes.
        Gm.playerData.lastRecoveryTime = GameManager.GetTimeStamp() - 61 * 60;
        // 50 minutes without food is expected to take hunger from 100 to 90.
        Gm.playerData.lastFeedTime = GameManager.GetTimeStamp() - 50 * 60;
        Do("pause", "resume");
        Assert.Equal(4, Saved.heart);
        Assert.Equal("90%", Label("lab_hungry"));
        Assert.Equal("heart_pink", Find<Image>("heart4").sprite.name);
        // A second pause and resume at once must not take hunger again, so the time of the last
        // count has to move forward.
        Do("pause", "resume");
        Assert.Equal("90%", Label("lab_hungry"));
    }

    [Fact]
    public void WanderingCharactersStayInsideTheRoomsWalls()
    {
        PlayerData d = Player();
        // Unlocking c0001 adds daaidaai, the second character checked below.
        d.unlocked_ItemsID.Add("c0001");
        ToMain(d);
        UnityEngine.Random.InitState(6); // with this seed a character walks out if the walls do not hold it
        for (int i = 0; i < 30; i++)
        {
            // Thirty steps of five seconds; both characters are checked after each step, so a
            // brief escape is caught too.
            Engine.Run(5f);
            foreach (string name in new[] { "suimui", "daaidaai" })
            {
                Vector3 p = GameObject.Find(name).transform.position;
                // The room's floor spans x 0.5 to 13.5 and y -14.5 to -7.5.
                Assert.InRange(p.x, 0.5f, 13.5f);
                Assert.InRange(p.y, -14.5f, -7.5f);
            }
        }
    }

    [Fact]
    public void TheTutorialAsksForANameAndClosesPastSlide30()
    {
        // With no save written, a new player enters and the tutorial shows; the camera cannot be
        // dragged meanwhile.
        ToMain();
        var tutorial = Find<tutorialController>("tutorial");
        Assert.False(GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable);
        Do("tap tutorial/btn_next", "tap tutorial/btn_next", "tap tutorial/btn_next");
        // Three taps from slide 1 reach slide 4, the naming slide.
        Assert.Equal(4, tutorial.current_slide);
        // Confirming an empty name keeps the slide and plays the cancel sound.
        Do("tap tf_name/btn_confirmName");
        Assert.Equal(4, tutorial.current_slide);
        Assert.Equal("se_cancel", Gm.se.clip.name);
        Do("type tf_name 阿明", "tap tf_name/btn_confirmName");
        Assert.Equal(5, tutorial.current_slide);
        Assert.Equal("阿明", Saved.name);
        // Twenty-six taps, from slide 5 through slide 30, close the tutorial.
        for (int i = 5; i <= 30; i++) Do("tap tutorial/btn_next");
        Assert.Null(GameObject.Find("tutorial"));
        // is_firstTutorial true in the save marks the tutorial as done for the next entry.
        Assert.True(Saved.is_firstTutorial);
        Assert.Equal(0, Find<MainController>("MainController").current_window_ID);
        Assert.True(GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable);

        // After the reset the save written above stays in the folder, and it alone must keep the
        // tutorial from showing again.
        Engine.Reset();
        ToStart();
        Do("tap btn_start");
        Assert.Null(GameObject.Find("tutorial"));
    }

    [Fact]
    public void TheLastEventShowsAgainAndANewOneIsStartedLater()
    {
        PlayerData d = Player();
        // A saved random animation is replayed on entry: its object shows with that trigger and
        // counts as a map character, while the walking suimui is not created.
        d.lastEvent = EventManager.EventName.random_anim_suimui;
        d.last_animationName = "suimui_on_bed";
        ToMain(d);
        GameObject anim = GameObject.Find("suimui_on_bed");
        Assert.True(anim.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("suimui_on_bed", anim.GetComponent<Animator>().lastTrigger);
        Assert.Contains(anim, Gm.currentMapCharacters);
        Assert.Null(GameObject.Find("suimui"));

        d = Player();
        d.lastEvent = EventManager.EventName.sleeping_night;
        // With daaidaai unlocked, the night sleep shows both sleeping sprites and neither walking
        // character.
        d.unlocked_ItemsID.Add("c0001");
        Engine.Reset();
        ToMain(d);
        Assert.True(Find<SpriteRenderer>("sleeping_on_bed").enabled);
        Assert.True(Find<SpriteRenderer>("sleeping_on_bed_daaidaai").enabled);
        Assert.Null(GameObject.Find("suimui"));
        Assert.Null(GameObject.Find("daaidaai"));

        d = Player();
        // Five seconds older than the regeneration time, so entering must roll a new event and
        // save its time as now, within five seconds.
        d.lastEventTime = GameManager.GetTimeStamp() - (GameSetting.min_eventRegenTime * 60 + 5);
        Engine.Reset();
        ToMain(d);
        Assert.True(Saved.lastEventTime >= GameManager.GetTimeStamp() - 5);
    }

    // Enters the room again as MainController does, long after the last event: a new one is rolled.
    static EventManager.EventName NextEvent()
    {
        // A zero lastEventTime makes the last event as old as possible, so load_map has to roll a
        // new one.
        Gm.playerData.lastEventTime = 0;
        // The current characters are removed first so load_map places only the new event's ones.
        Gm.resign_all_characters();
        Gm.load_map("main_room");
        // One frame lets the load complete before the event name is read.
        Engine.Frame();
        return Gm.current_eventName;
    }

    [Fact]
    public void EventsAreChosenInTableOrderByTriggerAndRoll()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // the table's dotted odds read the same
        ToMain(Player());
        // The hour is read once and decides which branch applies below.
        int hour = System.DateTime.Now.Hour;
        // With seed 5 the thirty daytime rolls are expected to hit free_roam and both suimui
        // events.
        UnityEngine.Random.InitState(5);
        var chosen = Enumerable.Range(0, 30).Select(_ => NextEvent()).ToList();
        // The sleep window wraps past midnight: from sleep_time_start on, or before
        // sleep_time_end. Every roll in it must be a sleep, the morning one before sleep_time_end.
        if (hour >= GameSetting.sleep_time_start || hour < GameSetting.sleep_time_end)
        {
            Assert.All(chosen, e => Assert.Equal(hour < GameSetting.sleep_time_end ? EventManager.EventName.sleeping_morning : EventManager.EventName.sleeping_night, e));
        }
        else
        {
            Assert.Contains(EventManager.EventName.free_roam, chosen);
            Assert.Contains(EventManager.EventName.random_anim_suimui, chosen);
            Assert.Contains(EventManager.EventName.random_question_siumui, chosen);
            // daaidaai's animation can only be rolled once c0001 is unlocked, shown by the thirty
            // further rolls below.
            Assert.DoesNotContain(EventManager.EventName.random_anim_daaidaai, chosen);
            Gm.playerData.unlocked_ItemsID.Add("c0001");
            Assert.Contains(EventManager.EventName.random_anim_daaidaai, Enumerable.Range(0, 30).Select(_ => NextEvent()).ToList());
        }
        Gm.playerData.hungry = 0;
        // At zero hunger leave_home must win over both the clock and the roll.
        Assert.Equal(EventManager.EventName.leave_home, NextEvent());
    }

    [Fact]
    public void TheDoorSwitchesRoomsAndTheTentPaysOnce()
    {
        ToMain(Player());
        // The door toggles between the two rooms and plays se_door.
        Do("click door_r0001(Clone)");
        Assert.Equal("change_cloth_room", Gm.current_mapName);
        Assert.Equal("se_door", Gm.se.clip.name);
        Assert.NotNull(GameObject.Find("mirror(Clone)"));
        for (int i = 0; i < 12; i++) Do("click tent(Clone)");
        // Twelve clicks on the tent must leave 1500 coins from 500: one payment of 1000, with
        // isBonus_tent saved so it is not paid again.
        Assert.Equal(1500, Saved.coins);
        Assert.True(Saved.isBonus_tent);
        Do("click door_r0001(Clone)");
        Assert.Equal("main_room", Gm.current_mapName);
        Assert.NotNull(GameObject.Find("sofa_r0005(Clone)"));
    }

    [Fact]
    public void CharactersWanderStopAtWallsAndWearTheirSkin()
    {
        PlayerData d = Player();
        d.current_style_id = "s0002";
        ToMain(d);
        GameObject suimui = GameObject.Find("suimui");
        // Assert.Same shows the character draws the very sprite from the style's atlas, not a
        // copy.
        Assert.Same(Resources.Load<SpriteAtlas>("Skin/s0002").GetSprite("people"), suimui.GetComponent<SpriteRenderer>().sprite);
        var ai = suimui.GetComponent<Auto_move_AI>();
        Do("wait 4");
        // After four seconds of wandering the last trigger is one of the four walking directions.
        Assert.Contains(suimui.GetComponent<Animator>().lastTrigger, new[] { "D", "U", "L", "R" });
        ai.is_autoMove = false;
        ai.force_resetNextPos();
        // Auto moves are off and position and target match, so the character starts at rest inside
        // the room.
        suimui.transform.position = ai.nextPos = new Vector3(2f, -10f, 0f);
        Do("wait 0.1");
        ai.isMoving = true;
        // The target lies past the top wall; after a second the character must still be below y
        // -7.
        ai.nextPos = new Vector3(2f, -3f, 0f);
        Do("wait 1");
        Assert.True(suimui.transform.position.y < -7f);
        Assert.Equal("Map2.0", suimui.GetComponent<SpriteRenderer>().sortingLayerName);
        Animator window = Find<Animator>("Window_day_r0003(Clone)");
        int hour = System.DateTime.Now.Hour;
        // The window is in day mode only when the hour is strictly between night_end and
        // night_start.
        Assert.Equal(hour > GameSetting.night_end && hour < GameSetting.night_start, window.GetBool("isDay"));
    }

    [Fact]
    public void EatingBuysFoodWithinItsLimits()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // f0002's 1.2 stays 1.2
        ToMain(Player(coins: 500, hungry: 90));
        // Buying food 1 at hunger 90: 20 coins paid, hunger capped at 100 rather than passing it,
        // and 12 exp gained.
        Do("tap btn_eat", "tap Content_food:1", "tap win_confirm/btn_confirm");
        Assert.Equal(480, Saved.coins);
        Assert.Equal(100, Saved.hungry);
        Assert.Equal(12, Saved.exp);
        Assert.Equal("se_eat", Gm.se.clip.name);
        Assert.Equal("480", Label("lab_money"));

        // With hunger now full, food 0 is turned down with se_wrong and nothing is charged.
        Do("tap Content_food:0", "tap win_confirm/btn_confirm");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Equal(480, Saved.coins);
        Do("tap Content_food:2");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        // transform.Find is used because the confirm window may be inactive, and it must be after
        // food 2 is refused.
        Assert.False(GameObject.Find("Canvas").transform.Find("win_confirm").gameObject.activeSelf);
        Gm.playerData.coins = 5;
        // Five coins are too few for food 0.
        Do("tap Content_food:0");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Gm.playerData.coins = 500;
        Do("tap Content_food:0", "tap win_confirm/btn_cancel");
        Assert.Null(GameObject.Find("win_confirm"));
        Do("tap btn_eat");
        // A second tap on btn_eat closes the food page.
        Assert.Null(GameObject.Find("page_eat"));
    }

    [Fact]
    public void TheCollectionSellsWearsAndAppliesItems()
    {
        ToMain(Player(coins: 5000, exp: 400));
        // Item 1 of the first tab, s0002, costs 300, is unlocked and worn at once.
        Do("tap btn_collection", "tap Content_collection:1", "tap win_confirm/btn_confirm");
        Assert.Contains("s0002", Saved.unlocked_ItemsID);
        Assert.Equal("s0002", Saved.current_style_id);
        Assert.Equal(4700, Saved.coins);
        // Room item 13 sets the wall style r0014 and the room's tiles are redrawn with it.
        Do("tap btn_collection", "tap btn_room", "tap Content_collection:13", "tap win_confirm/btn_confirm");
        Assert.Equal("r0014", Saved.current_wall_style);
        Assert.Contains(GameObject.Find("Map/lv4").transform.Cast<Transform>(), t => t.GetComponent<SpriteRenderer>().sprite.name == "wall_1_r0014");
        Do("tap btn_collection", "tap btn_other", "tap Content_collection:0", "tap win_confirm/btn_confirm");
        // The other tab's item 0 brings in daaidaai for 1300 coins.
        Assert.NotNull(GameObject.Find("daaidaai"));
        Assert.Equal(3400, Saved.coins);
        // An owned style is worn with no confirm window and no charge.
        Do("tap btn_collection", "tap btn_cloth", "tap Content_collection:0");
        Assert.Equal("s0001", Saved.current_style_id);
        Assert.Equal(3400, Saved.coins);
    }

    [Fact]
    public void TheCollectionRefusesTooFewCoinsOrTooLowALevel()
    {
        ToMain(Player(coins: 100, exp: 400));
        // 100 coins are too few for s0002; the refusal opens no confirm window.
        Do("tap btn_collection", "tap Content_collection:1");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Null(GameObject.Find("win_confirm"));
        Gm.playerData.coins = 5000;
        // With zero exp the level is too low, so s0002 stays locked.
        Gm.playerData.exp = 0;
        Do("tap Content_collection:1");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.DoesNotContain("s0002", Saved.unlocked_ItemsID);
        // An item whose required item is still locked.
        Gm.playerData.exp = 400;
        // The item definition is changed in place so s0002 now needs the locked c0001.
        Gm.dataloader.get_item("s0002").require_unlocked = "c0001";
        Do("tap Content_collection:1");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Null(GameObject.Find("win_confirm"));
    }

    [Fact]
    public void SettingsClampTheVolumes()
    {
        ToMain(Player());
        Do("tap btn_setting");
        // Six taps reach the cap: setting 100, volume 1 and the highest icon se_5.
        for (int i = 0; i < 6; i++) Do("tap btn_se_plus");
        Assert.Equal(100, Saved.setting_se);
        Assert.Equal(1f, Gm.se.volume);
        Assert.Equal("100%", Label("lab_setting_se"));
        Assert.Equal("se_5", Find<Image>("img_setting_se").sprite.name);
        // Eight taps reach the floor: setting 0 and icon music_1.
        for (int i = 0; i < 8; i++) Do("tap btn_bgm_minus");
        Assert.Equal(0, Saved.setting_bgm);
        Assert.Equal("music_1", Find<Image>("img_setting_bgm").sprite.name);
        Do("tap btn_fb");
        // The opened link is seen only through the engine's console line.
        Assert.Contains("OpenURL: https://www.facebook.com/", output.ToString());
    }

    [Fact]
    public void TheMiniGameMenuLoadsEachGame()
    {
        ToMain(Player());
        // btn_game toggles the mini-game menu, so a second tap closes it and a third reopens it.
        Do("tap btn_game", "tap btn_game");
        Assert.Null(GameObject.Find("btn_minigame1"));
        Do("tap btn_game");
        for (int i = 1; i <= 3; i++)
        {
            Do("tap btn_minigame" + i);
            Assert.Equal("MiniGame_" + i, SceneManager.GetActiveScene().name);
            Do("tap btn_back");
            // Returning from each game must not leave a second Canvas at the root.
            Assert.Single(Engine.Roots(), r => r.name == "Canvas");
        }
    }

    [Fact]
    public void AnAdGivesAHeartAndNoAdShowsTheAlert()
    {
        ToMain(Player(heart: 2));
        // With an ad filled, one tap adds a heart, saved and drawn.
        Do("tap btn_heart");
        Assert.Equal(3, Saved.heart);
        Assert.Equal("heart_pink", Find<Image>("heart3").sprite.name);

        InterstitialAd.noFill = true;
        // The ad is requested again while noFill is on, so the next tap finds no ad.
        Gm.RequestInterstitial();
        Do("tap btn_heart");
        Assert.Equal(3, Saved.heart);
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Equal("暫時冇廣告呀！\n你陣間再試下！", Find<Text>("prefab_noAd(Clone)/lab").text);
        Do("tap prefab_noAd(Clone)/btn_confirm");
        Assert.Null(GameObject.Find("prefab_noAd(Clone)"));

        // The ad loads late: the next tap gives one heart, not one for each earlier tap.
        InterstitialAd.noFill = false;
        // Loading now succeeds; the tap must count once, not for the refused tap as well.
        Gm.interstitial.LoadAd(new AdRequest.Builder().Build());
        Do("tap btn_heart");
        Assert.Equal(4, Saved.heart);
    }

    [Fact]
    public void CaptureSavesAPicture()
    {
        ToMain(Player());
        Do("tap btn_capture");
        Assert.Equal("se_camera", Gm.se.clip.name);
        // do_captureScreen is sent by hand; one PNG must appear in the save folder's Album.
        Do("send panel_captureEffect do_captureScreen");
        Assert.Single(Directory.GetFiles(Path.Combine(dir, "Album"), "*.png"));
    }

    [Fact]
    public void CheatModeComesAfterThirteenAndFourteenTaps()
    {
        ToMain(Player(heart: 3));
        // Thirteen taps on btn_cheatL and then fourteen on btn_cheatR.
        for (int i = 0; i < 13; i++) Do("tap btn_cheatL");
        for (int i = 0; i < 14; i++) Do("tap btn_cheatR");
        // Cheat mode is not on yet, but the cheat messages sent straight to MainController still
        // add 100 coins and one heart.
        Assert.False(Gm.isCheat);
        Do("send MainController cheat_money 100", "send MainController cheat_heart");
        Assert.Equal(600, Saved.coins);
        Assert.Equal(4, Saved.heart);
        Do("tap btn_game", "tap btn_minigame3", "tap btn_back");
        // After the round trip through the third mini-game cheat mode is on.
        Assert.True(Gm.isCheat);
        Do("tap btn_heart");
        // In cheat mode the heart button adds a heart from 4 to 5, and at full hearts the
        // countdown reads 00:00.
        Assert.Equal(5, Saved.heart);
        Assert.Equal("00:00", Label("lab_time"));
        Do("send MainController testAD");
        // testAD opens the no-ad alert with a text unlike the no-fill one.
        Assert.Equal("暫時沒有廣告，請稍候再試。", Find<Text>("prefab_noAd(Clone)/lab").text);
    }
}
