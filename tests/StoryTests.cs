// Questions, the leave-home story and the spin wheel, from the start.
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Paths used to build tap and send commands.
    /// </summary>
    const string Win = "questionsControllerHolder/win_question";
    const string Board = "storyController/spinBoard";

    // Main from a save past the tutorial whose last event is recent (so it shows again), then changed.
    void ToMainWith(Action<PlayerData> change)
    {
        PlayerData d = PastTutorial();
        d.name = "Ming";
        change(d);
        ToMain(d);
    }

    // Fed long ago, hunger 0 and no recent event: leave_home starts with Main.
    void ToLeaveHome() { ToMainWith(d => { d.hungry = 0; d.lastFeedTime -= 36000; d.lastEventTime = 0; }); }

    /// <summary>
    /// The first child of a character, whose active state shows whether a question waits on it.
    /// </summary>
    static GameObject Icon(string character) { return GameObject.Find(character).transform.GetChild(0).gameObject; }

    static QuestionAnswerController Window
    {
        // Reached through the holder's transform because the window is checked while inactive, and
        // GameObject.Find does not return inactive objects.
        get { return GameObject.Find("questionsControllerHolder").transform.GetChild(0).GetComponent<QuestionAnswerController>(); }
    }

    // The question on the window; throws unless it is one of the character's.
    static QuestionData Shown(string character)
    {
        string text = Window.lab_question.text;
        // Single throws when no question, or more than one, has this text.
        return Gm.dataloader.get_questionListWithType(character).Single(q => q.question == text);
    }

    static Animator StoryAnim { get { return Find<Animator>("storyController"); } }

    [Fact]
    public void TheStartQuestionOpensOnItsIconAndTheRightAnswerPays()
    {
        // With this last event in the save, the suimui icon is up as Main loads.
        ToMainWith(d => d.lastEvent = EventManager.EventName.random_question_siumui);
        Assert.True(Icon("suimui").activeSelf);
        // Clicking the character does not open the window; only its obj_question child does.
        Do("click suimui");
        Assert.False(Window.gameObject.activeSelf);

        UnityEngine.Random.InitState(1); // picks q0002, whose quoted answer holds a comma
        Do("click suimui/obj_question");
        Assert.True(Window.gameObject.activeSelf);
        QuestionData q = Shown("suimui");
        Assert.Equal("九個鐘, 唔好少過", Window.lab_answer_1.text);
        // The answers show in the data's order.
        Assert.Equal(new[] { q.answer_1, q.answer_2, q.answer_3 }, new[] { Window.lab_answer_1.text, Window.lab_answer_2.text, Window.lab_answer_3.text });

        // correct_index matches the 1-based btn_answer_ names.
        Do("tap " + Win + "/btn_answer_" + q.correct_index);
        Assert.False(Window.gameObject.activeSelf);
        Assert.False(Icon("suimui").activeSelf);
        Assert.Equal("se_money", Gm.se.clip.name);
        // The right answer pays 100 coins (500 to 600) and 20 exp, and clears lastEvent in the
        // save.
        Assert.Equal("600", Find<Text>("lab_money").text);
        Assert.Equal("20/150", Find<Text>("lab_exp").text);
        PlayerData saved = Saved;
        Assert.Equal(600, saved.coins);
        Assert.Equal(20, saved.exp);
        Assert.Equal(EventManager.EventName.none, saved.lastEvent);
    }

    [Fact]
    public void TestQAPutsAQuestionOnOneCharacterAndAWrongAnswerPaysNothing()
    {
        ToMainWith(d => d.unlocked_ItemsID.Add("c0001"));
        Assert.False(Icon("suimui").activeSelf || Icon("daaidaai").activeSelf);
        // test_QA puts the question on one character, and the test reads current_eventName to
        // learn which.
        Do("send MainController test_QA");
        bool onSuimui = Gm.current_eventName == EventManager.EventName.random_question_siumui;
        string who = onSuimui ? "suimui" : "daaidaai";
        Assert.True(Icon(who).activeSelf);
        Assert.False(Icon(onSuimui ? "daaidaai" : "suimui").activeSelf);

        Do("click " + who + "/obj_question");
        QuestionData q = Shown(who);
        // Picks another button in 1..3: 3 maps to 1, 1 to 2 and 2 to 3.
        Do("tap " + Win + "/btn_answer_" + (q.correct_index % 3 + 1));
        Assert.False(Window.gameObject.activeSelf);
        Assert.False(Icon(who).activeSelf);
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Equal(500, Gm.playerData.coins);
        Assert.Equal(EventManager.EventName.none, Saved.lastEvent);
    }

    [Fact]
    public void TheLeaveHomeStoryTurnsItsPagesAndEndingTheGameStartsOver()
    {
        ToLeaveHome();
        Assert.Equal("show", StoryAnim.lastTrigger);
        // The camera cannot be dragged while the story is up.
        Assert.False(Find<DragOrthoCamera>("Main Camera").isDragable);

        Do("send storyController play_story");
        StoryController story = Find<StoryController>("storyController");
        Assert.Equal("leave_home", StoryAnim.lastTrigger);
        Assert.Equal("Ming：\n你冇餵我，我走喇！", story.lab_letter.text);
        Assert.Equal(4, story.array_storyImages.Length);
        // The page shown is one of the four story images.
        Assert.Contains(story.img_story.sprite, story.array_storyImages);
        Do("tap storyController/btn_next");
        Assert.Equal("next", StoryAnim.lastTrigger);
        Do("tap storyController/btn_next");
        // Two taps on next reach the confirm step.
        Assert.Equal("showConfirm", StoryAnim.lastTrigger);

        Do("tap storyController/btn_giveUp");
        Assert.True(story.pop.activeSelf);
        Do("tap storyController/pop/btn_pop_confirm");
        Assert.False(story.pop.activeSelf);
        Assert.Equal("story_end", StoryAnim.lastTrigger);

        Do("tap storyController/btn_endGame");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        PlayerData saved = Saved;
        // Ending the game returns to Start with a reset save: hunger 100, is_firstTutorial false
        // and an empty name.
        Assert.Equal(100, saved.hungry);
        Assert.False(saved.is_firstTutorial);
        Assert.Equal(string.Empty, saved.name);
    }

    [Fact]
    public void AMissedSpinRetriesAfterTheAdAndAHitBringsThePetHome()
    {
        ToLeaveHome();
        UnityEngine.Random.InitState(5); // the first spin misses, the second hits
        Do("send storyController play_story", "tap storyController/btn_spinBoard");
        StoryController story = Find<StoryController>("storyController");
        SpinBoardController board = Find<SpinBoardController>(Board);
        // The board's target is the index of the story image shown.
        Assert.Equal(Array.IndexOf(story.array_storyImages, story.img_story.sprite), board.target_num);

        Do("tap " + Board + "/btn_start");
        // Start stays disabled while the board spins.
        Assert.False(board.btn_start.GetComponent<Button>().interactable);
        Assert.Equal("se_leave", Gm.se.clip.name);
        Engine.Run(2.8f);
        Assert.Equal("start", board.anim.lastTrigger);
        Engine.Run(3.2f);
        // By 6 s the stop trigger is set. With this seed it is not the target's, which is named
        // target_num + 1.
        Assert.NotEqual("stop_" + (board.target_num + 1), board.anim.lastTrigger);
        // didEndSpin ends the spin and decides between a retry and the respawn.
        Do("send " + Board + " didEndSpin");
        Assert.True(board.obj_retry.activeSelf);
        Assert.True(board.btn_start.GetComponent<Button>().interactable);
        // A miss keeps leave_home as the saved event.
        Assert.Equal(EventManager.EventName.leave_home, Saved.lastEvent);

        Do("tap " + Board + "/obj_retry/btn_ad");
        Assert.False(board.obj_retry.activeSelf);
        // The ad button spins again at once.
        Assert.Equal("start", board.anim.lastTrigger);
        Engine.Run(6f);
        Assert.Equal("stop_" + (board.target_num + 1), board.anim.lastTrigger);
        Do("send " + Board + " didEndSpin");
        Assert.False(board.obj_retry.activeSelf);
        Assert.Equal("story_respawn", StoryAnim.lastTrigger);
        Assert.Equal(EventManager.EventName.none, Saved.lastEvent);

        Do("send storyController do_respawn");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        // do_respawn returns to Start with lastFeedTime set to within 5 s of now.
        Assert.InRange(GameManager.GetTimeStamp() - Saved.lastFeedTime, 0, 5);
        Do("tap btn_start");
        Assert.Null(StoryAnim.lastTrigger);
        // Once Main reopens, no story shows and the camera can be dragged again.
        Assert.True(Find<DragOrthoCamera>("Main Camera").isDragable);
    }

    [Fact]
    public void ARetryWithNoAdPlaysWrongShowsTheAlertAndDoesNotSpin()
    {
        // Set before Main opens, so no ad is ready when the retry is tapped.
        InterstitialAd.noFill = true;
        ToMainWith(d => { });
        // test_leave_home starts the story without the hunger set-up ToLeaveHome uses.
        Do("send MainController test_leave_home");
        Assert.Equal("show", StoryAnim.lastTrigger);
        UnityEngine.Random.InitState(3); // the spin misses
        Do("send storyController play_story", "tap storyController/btn_spinBoard", "tap " + Board + "/btn_start");
        Engine.Run(6f);
        Do("send " + Board + " didEndSpin");
        SpinBoardController board = Find<SpinBoardController>(Board);
        // Kept so that an unchanged trigger after the tap shows the board did not spin again.
        string stop = board.anim.lastTrigger;
        Assert.True(board.obj_retry.activeSelf);

        Do("tap " + Board + "/obj_retry/btn_ad");
        Assert.Equal("se_wrong", Gm.se.clip.name);
        Assert.Equal("暫時冇廣告呀！\n你陣間再試下！", Find<Text>("Canvas/prefab_noAd(Clone)/lab").text);
        Assert.Equal(stop, board.anim.lastTrigger);
        Assert.True(board.obj_retry.activeSelf);
    }
}
