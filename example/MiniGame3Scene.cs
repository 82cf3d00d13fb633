// The "MiniGame_3" scene (fishing): game3Controller, its character, hints, slider panel, bait panel,
// result window, the swimming fish and daidai, and the shared mini-game parts. Main's "Canvas" is
// carried in, so this scene's canvas has another name.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates the fishing scene's objects and fills game3Controller's fields with them and with its
/// starting numbers.
/// </summary>
public static class MiniGame3Scene
{
    /// <summary>
    /// Each object referenced by game3Controller is created here before its field is assigned.
    /// </summary>
    public static void Build()
    {
        Transform canvas = Make.UI("canvas_game3", null, true, 1080f, 1920f).transform;
        var game = Make.Obj("game3Controller").AddComponent<game3Controller>();
        // Five baits at the start and 10 coins per fish are set on the controller.
        game.default_numOfBait = 5;
        game.conisOfFish = 10;
        game.sprite_bait = Resources.Load<Sprite>("UI/MiniGame/game3/bait");

        // fishes is an empty container on the canvas.
        game.fishes = Make.UI("fishes", canvas);
        // The fish template is made without a parent; its Animator is added afterwards, to the
        // same object Make.Prefab returned.
        game.fish = Make.Prefab(Make.Image("fish", null).gameObject);
        game.fish.AddComponent<Animator>();
        // daidai starts hidden and carries its Animator and its daidai_swin component.
        game.daidai = Make.Image("daidai", canvas, null, false).gameObject;
        game.daidai.AddComponent<Animator>();
        game.daidai.AddComponent<daidai_swin>();

        GameObject character = Make.Image("character", canvas).gameObject;
        // The character's Animator is stored on the controller; the same object also goes to
        // Countdown below.
        game.charaAnim = character.AddComponent<Animator>();
        game.hints = Make.Image("hints", canvas, null, false).gameObject;
        // PanelBaitController sits on a Text object named panel_bait.
        game.panelBaitController = Make.Text("panel_bait", canvas).gameObject.AddComponent<PanelBaitController>();
        // SliderPanel assigns the panel and its Game3Slider to the controller, and the controller
        // back to the slider.
        SliderPanel(canvas, game);

        // The result window starts hidden, with its text, image and confirm button wired to
        // confirmResult.
        game.result = Make.UI("win_result", canvas, false);
        game.txt_result = Make.Text("txt_result", game.result.transform);
        game.img_result = Make.Image("img_result", game.result.transform);
        Make.Button("btn_result", game.result.transform, game.confirmResult);

        Make.Button("btn_back", canvas, game.backOnClick);
        Make.Button("btn_setting_game3", canvas, game.settingOnClick);
        game.obj_score = MiniGameParts.Score(canvas);
        GameObject heartWindow = MiniGameParts.HeartWindow(canvas);
        // The countdown's target is the controller's own GameObject, and it is given the character
        // and the heart window.
        game.countdownController = MiniGameParts.Countdown(canvas, game.gameObject, character, heartWindow);
        // The shared tutorial button calls tt_button.disableGame3.
        MiniGameParts.Tutorial(canvas, t => t.disableGame3);
    }

    // The hidden "panel_slider" (Animator, Game3Slider): the slider with its band images and handle, and btn_stop.
    static void SliderPanel(Transform canvas, game3Controller game)
    {
        // The panel starts inactive and holds the Animator next to its Game3Slider.
        GameObject panel = Make.UI("panel_slider", canvas, false);
        panel.AddComponent<Animator>();
        var slider = panel.AddComponent<Game3Slider>();
        game.panelSlider = panel;
        game.slider = slider;
        slider.game3Controller = game;
        slider.Slider = Make.UI("slider", panel.transform).AddComponent<Slider>();
        // The band images and the handle are children of the slider, added in the order red1,
        // blue, red2, handle.
        slider.Image_Red1 = Make.Image("red1", slider.Slider.transform);
        slider.Image_Blue = Make.Image("blue", slider.Slider.transform);
        slider.Image_Red2 = Make.Image("red2", slider.Slider.transform);
        slider.Slider_Handle = Make.Image("handle", slider.Slider.transform);
        // Red and blue go to color1 and color2; white and yellow to Slider_Normal and Slider_On.
        slider.color1 = Color.red;
        slider.color2 = Color.blue;
        slider.Slider_Normal = Color.white;
        slider.Slider_On = Color.yellow;
        // btn_stop starts hidden, and the same GameObject is stored on both the slider and the
        // controller.
        slider.btn_stop = game.btn_stop = Make.Button("btn_stop", panel.transform, slider.stopClick, false).gameObject;
    }
}
