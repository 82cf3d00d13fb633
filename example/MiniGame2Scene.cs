// The "MiniGame_2" scene (catching food): game2Controller, the camera, the basket and suimui above
// the play field with its four walls, the ground at the screen's bottom, the effect, the task window,
// the food and bomb prefabs and the shared mini-game parts. Main's "Canvas" is carried in, so this
// scene's canvas has another name.
using UnityEngine;
using UnityEngine.UI;

public static class MiniGame2Scene
{
    const string Art = "UI/MiniGame/game2/";

    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.UI("canvas_game2", null, true, 1080f, 1920f).transform;
        var game = Make.Obj("game2Controller").AddComponent<game2Controller>();
        game.foods = new GameObject[5];
        for (int i = 0; i < 5; i++) game.foods[i] = Drop("food_" + (i + 1));
        game.boom = Drop("boom");

        Image field = Make.Image("field", canvas, Art + "field");
        field.transform.localPosition = new Vector3(0f, -5f, 0f);
        Wall<TopWall>("wall_top", field);
        Wall<DownWall>("wall_down", field);
        Wall<LeftWall>("wall_left", field);
        Wall<RightWall>("wall_right", field);
        GameObject effect = Make.Image("effect", canvas).gameObject;
        effect.AddComponent<EffectController>();

        GameObject suimui = Body("suimui", -4.2f);
        suimui.AddComponent<suimuiGame2>().effect = effect;
        GameObject basket = Body("basket", -3.4f);
        var box = basket.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1.2f, 0.4f);
        box.isTrigger = true;
        var catcher = basket.AddComponent<basketController>();
        catcher.effect = effect;
        catcher.controller = game;
        catcher.anim = basket.AddComponent<Animator>();

        Make.Button("btn_back", canvas, game.backOnClick);
        game.obj_score = MiniGameParts.Score(canvas);
        GameObject heartWindow = MiniGameParts.HeartWindow(canvas);
        var countdown = game.countdownController = MiniGameParts.Countdown(canvas, game.gameObject, suimui, heartWindow);
        countdown.task = Make.Button("task", canvas, countdown.taskCliked, false).gameObject;
        game.txt_task = Make.Text("txt_task", countdown.task.transform);
        game.img_task = Make.Image("img_task", countdown.task.transform);
        MiniGameParts.Tutorial(canvas, t => t.disableGame2);
    }

    // A world object with its sprite and a kinematic body, which MovePosition alone moves.
    static GameObject Body(string name, float y)
    {
        GameObject go = Make.At(name, null, 0f, y);
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(Art + name);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        return go;
    }

    // A falling prefab tagged as the basket reads it.
    static GameObject Drop(string tag)
    {
        GameObject go = Make.Obj(tag);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(Art + tag);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        go.AddComponent<Rigidbody2D>();
        return Make.Prefab(go);
    }

    static void Wall<T>(string name, Image field) where T : Component
    {
        GameObject wall = Make.Obj(name, field.transform);
        wall.AddComponent<BoxCollider2D>();
        wall.AddComponent<T>();
    }
}
