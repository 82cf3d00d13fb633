// The "MiniGame_1" scene (whack-a-mole): game1Controller, six holes with three hidden moles each
// (dada_sc, yellow_sc, suimui_sc; a tap on one goes to moleOnClick), the hidden hammer and the
// shared mini-game parts. Main's "Canvas" is carried in, so this scene's canvas has another name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MiniGame1Scene
{
    public static void Build()
    {
        Transform canvas = Make.UI("canvas_game1", null, true, 1080f, 1920f).transform;
        var game = Make.Obj("game1Controller").AddComponent<game1Controller>();
        game.coinsOfMole = 10;
        game.gameTime = 30f;

        Transform holes = Make.UI("holes", canvas).transform;
        var moles = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            Transform hole = Make.UI("hole" + (i + 1), holes).transform;
            hole.localPosition = new Vector3((i % 3 - 1) * 300f, -(i / 3) * 400f, 0f);
            GameObject dada = Mole("dada", hole, game, moles);
            dada.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/MiniGame/game1/dada");
            dada.AddComponent<dada_sc>();
            Mole("yellow", hole, game, moles).AddComponent<yellow_sc>();
            Mole("suimui", hole, game, moles).AddComponent<suimui_sc>();
        }
        game.moles = moles.ToArray();

        game.hammer = Make.Image("hammer", canvas, null, false).gameObject;
        game.hammer.AddComponent<Animator>();
        game.hammer.AddComponent<hummer_sc>();

        Make.Button("btn_back", canvas, game.backOnClick);
        game.obj_score = MiniGameParts.Score(canvas);
        GameObject heartWindow = MiniGameParts.HeartWindow(canvas);
        game.countdownController = MiniGameParts.Countdown(canvas, game.gameObject, null, heartWindow);
        MiniGameParts.Tutorial(canvas, t => t.disableGame1);
    }

    // A hidden mole with its Animator, its button wired to moleOnClick.
    static GameObject Mole(string name, Transform hole, game1Controller game, List<GameObject> moles)
    {
        GameObject mole = Make.Button(name, hole, game.moleOnClick, false).gameObject;
        mole.AddComponent<Animator>();
        moles.Add(mole);
        return mole;
    }
}
