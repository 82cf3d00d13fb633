// The "Main" scene: the room's camera and controller, and the Canvas with its pages (child 0,
// the setting page at index 1), the top bar, the bottom bar, the confirm window and the tutorial.
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    public static void Build()
    {
        // An active GM_start holding a GameManager must already exist: GameObject.Find skips
        // inactive objects, and a null result throws here.
        GameManager gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        Camera cam = Make.Camera();
        // The main camera carries both the drag camera and the screen capture component.
        cam.gameObject.AddComponent<DragOrthoCamera>();
        cam.gameObject.AddComponent<CaptureAndSave>();
        var main = Make.Obj("MainController").AddComponent<MainController>();
        // These come from Prefabs' static fields, so Prefabs.Build must have run first or they
        // stay null.
        main.prefab_noAd = Prefabs.noAd;
        main.prefab_item_collection = Prefabs.itemCollection;
        main.prefab_item_food = Prefabs.itemFood;

        GameObject canvas = Make.UI("Canvas", null, true, 1080f, 1920f);
        main.canvas = canvas;
        // Pages are added in call order, which fixes their indices: page_eat 0, page_setting 1,
        // page_collection 2, page_minigame 3; reordering these lines shifts them.
        Transform pages = Make.UI("pages", canvas.transform).transform;
        main.eatPage = Page("page_eat", pages, "food");
        main.settingPage = SettingPage(pages, gm);
        main.collectionPage = Page("page_collection", pages, "collection");
        // The three collection tabs pass the type numbers 1, 2 and 3.
        main.btn_collection_cloth = Make.Button("btn_cloth", main.collectionPage.transform, () => main.select_collection_type(1));
        main.btn_collection_furniture = Make.Button("btn_room", main.collectionPage.transform, () => main.select_collection_type(2));
        main.btn_collection_other = Make.Button("btn_other", main.collectionPage.transform, () => main.select_collection_type(3));
        main.miniGamePage = Make.UI("page_minigame", pages, false);
        for (int i = 0; i < 3; i++)
        {
            // Copying i gives each lambda its own value; capturing the loop variable directly
            // would leave every button calling goto_miniGame(3).
            int game = i;
            // Button names count from 1 (btn_minigame1) while goto_miniGame receives 0, 1 or 2.
            Make.Button("btn_minigame" + (i + 1), main.miniGamePage.transform, () => main.goto_miniGame(game));
        }

        // The GameManager is passed in for the two cheat buttons on the top bar.
        TopBar(canvas.transform, gm);

        Transform bottom = Make.UI("bottom", canvas.transform).transform;
        main.btn_eat = Make.Button("btn_eat", bottom, main.EatOnClick);
        main.btn_game = Make.Button("btn_game", bottom, main.minigameWinClicked);
        main.btn_collection = Make.Button("btn_collection", bottom, main.collectionOnClick);
        main.btn_setting = Make.Button("btn_setting", bottom, main.settingOnClick);

        // The confirm window starts hidden, with its title, image and two buttons wired to
        // MainController.
        main.win_confirm = Make.UI("win_confirm", canvas.transform, false);
        main.confirm_title = Make.Text("confirm_title", main.win_confirm.transform);
        main.confirm_image = Make.Image("confirm_image", main.win_confirm.transform);
        Make.Button("btn_confirm", main.win_confirm.transform, main.alert_confirmClicked);
        Make.Button("btn_cancel", main.win_confirm.transform, main.alert_cancelClicked);

        // The tutorial starts hidden; panel_test is also created inactive.
        main.obj_tutorial = Tutorial(canvas.transform);
        main.panel_test = Make.UI("panel_test", canvas.transform, false);
        // The collection and setting objects are given references to the same page objects that
        // MainController holds.
        Make.Obj("collection").AddComponent<collection>().collectionPage = main.collectionPage;
        Make.Obj("setting").AddComponent<setting>().settingPage = main.settingPage;
        // The question window and the story are built last, as root objects rather than under the
        // Canvas.
        StoryAndQuestions();
    }

    static GameObject Page(string name, Transform pages, string kind)
    {
        // Each page starts hidden, with a 1000 by 1200 viewport holding a Content object whose
        // GridLayoutGroup lays out the items.
        GameObject page = Make.UI(name, pages, false);
        GameObject viewport = Make.UI("Viewport_" + kind, page.transform, true, 1000f, 1200f);
        Make.UI("Content_" + kind, viewport.transform).AddComponent<GridLayoutGroup>();
        return page;
    }

    static GameObject SettingPage(Transform pages, GameManager gm)
    {
        GameObject page = Make.UI("page_setting", pages, false);
        var setting = page.AddComponent<SettingPageController>();
        setting.gm = gm; // settingOnClick calls set_userName before the page's Start has run
        setting.tf_playerName = Make.UI("tf_playerName", page.transform).AddComponent<InputField>();
        setting.img_setting_se = Make.Image("img_setting_se", page.transform);
        setting.lab_setting_se = Make.Text("lab_setting_se", page.transform);
        setting.img_setting_bgm = Make.Image("img_setting_bgm", page.transform);
        setting.lab_setting_bgm = Make.Text("lab_setting_bgm", page.transform);
        // Each plus or minus button changes its volume by a step of 10.
        Make.Button("btn_se_plus", page.transform, () => setting.change_se(10));
        Make.Button("btn_se_minus", page.transform, () => setting.change_se(-10));
        Make.Button("btn_bgm_plus", page.transform, () => setting.change_bgm(10));
        Make.Button("btn_bgm_minus", page.transform, () => setting.change_bgm(-10));
        Make.Button("btn_fb", page.transform, setting.openFb);
        Make.Button("btn_ig", page.transform, setting.openIg);
        return page;
    }

    static void TopBar(Transform canvas, GameManager gm)
    {
        GameObject top = Make.UI("controller_top", canvas);
        var bar = top.AddComponent<TopBarController>();
        bar.lab_lv = Make.Text("lab_lv", top.transform);
        bar.lab_exp = Make.Text("lab_exp", top.transform);
        bar.img_expProgress = Make.Image("img_expProgress", top.transform);
        bar.lab_hungry = Make.Text("lab_hungry", top.transform);
        bar.img_hungryProgress = Make.Image("img_hungryProgress", top.transform);
        bar.lab_money = Make.Text("lab_money", top.transform);
        bar.lab_time = Make.Text("lab_time", top.transform);
        // Both heart sprites are loaded by path; Resources.Load returns null when nothing is found
        // there.
        bar.img_heart_pink = Resources.Load<Sprite>("UI/TopBar/heart_pink");
        bar.img_heart_gray = Resources.Load<Sprite>("UI/TopBar/heart_gray");
        // Five heart images, each with its own Animator, are assigned to heart1 to heart5 in
        // order.
        var hearts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            hearts[i] = Make.Image("heart" + (i + 1), top.transform).gameObject;
            hearts[i].AddComponent<Animator>();
        }
        bar.heart1 = hearts[0];
        bar.heart2 = hearts[1];
        bar.heart3 = hearts[2];
        bar.heart4 = hearts[3];
        bar.heart5 = hearts[4];
        Make.Button("btn_heart", top.transform, bar.playAd_recoverHeartClicked);
        Make.Button("btn_capture", top.transform, bar.captureScreen);
        Make.Button("btn_cheatL", top.transform, gm.cheatLClicked);
        Make.Button("btn_cheatR", top.transform, gm.cheatRClicked);
        // The capture effect panel starts hidden and carries its own CaptureController.
        bar.panel_captureEffect = Make.UI("panel_captureEffect", top.transform, false);
        bar.panel_captureEffect.AddComponent<CaptureController>();
    }

    static GameObject Tutorial(Transform canvas)
    {
        // The whole tutorial starts inactive.
        GameObject obj = Make.UI("tutorial", canvas, false);
        var t = obj.AddComponent<tutorialController>();
        t.bubble = Make.Image("bubble", obj.transform);
        t.text_1 = Make.Image("text_1", obj.transform);
        t.character = Make.Image("character", obj.transform);
        t.tf_name = Make.UI("tf_name", obj.transform, false).AddComponent<InputField>();
        t.btn_next = Make.Button("btn_next", obj.transform, t.nextSlide);
        Make.Button("btn_confirmName", t.tf_name.transform, t.confirmNameClicked);
        // Every call creates all three intro images; discarded outs are still built as children
        // but are not stored on the controller.
        t.status_bar1 = Bar(obj, "status_bar1", out t.status_bar1_intro_1, out t.status_bar1_intro_2, out t.status_bar1_intro_3);
        t.status_bar2 = Bar(obj, "status_bar2", out t.status_bar2_intro_1, out t.status_bar2_intro_2, out _);
        t.status_bar3 = Bar(obj, "status_bar3", out t.status_bar3_intro_1, out t.status_bar3_intro_2, out _);
        t.status_bar4 = Bar(obj, "status_bar4", out t.status_bar4_intro_1, out _, out _);
        t.status_bar5 = Bar(obj, "status_bar5", out t.status_bar5_intro_1, out t.status_bar5_intro_2, out _);
        t.status_bar6 = Bar(obj, "status_bar6", out t.status_bar6_intro_1, out _, out _);
        t.status_bar7 = Bar(obj, "status_bar7", out t.status_bar7_intro_1, out _, out _);
        t.full_intro = Make.Image("full_intro", obj.transform);
        // Only the Image component is disabled, so full_intro stays active in the hierarchy but
        // draws nothing.
        t.full_intro.enabled = false;
        return obj;
    }

    // A status bar of the tutorial, hidden, with its explanation images switched off.
    static Image Bar(GameObject tutorial, string name, out Image intro1, out Image intro2, out Image intro3)
    {
        // The bar object itself is inactive, which also hides its intro children.
        Image bar = Make.Image(name, tutorial.transform, null, false);
        intro1 = Make.Image(name + "_intro_1", bar.transform);
        intro2 = Make.Image(name + "_intro_2", bar.transform);
        intro3 = Make.Image(name + "_intro_3", bar.transform);
        // The intro images are disabled as components, so activating the bar alone shows none of
        // them.
        intro1.enabled = intro2.enabled = intro3.enabled = false;
        return bar;
    }
}
