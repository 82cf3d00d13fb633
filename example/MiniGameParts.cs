// The parts that every mini-game scene holds: the countdown, the "score", the heart pop window and
// the mini-game tutorial.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MiniGameParts
{
    // The object "score": its Text (showing 0) and ScoreUIController.
    public static ScoreUIController Score(Transform parent)
    {
        return Make.Text("score", parent, "0").gameObject.AddComponent<ScoreUIController>();
    }

    // The hidden heart pop window "win_heart" with game_heart and its buttons btn_ad_confirm and btn_ad_cancel.
    public static GameObject HeartWindow(Transform parent)
    {
        GameObject win = Make.UI("win_heart", parent, false);
        var heart = win.AddComponent<game_heart>();
        heart.win = win;
        Make.Button("btn_ad_confirm", win.transform, heart.ad_confirm);
        Make.Button("btn_ad_cancel", win.transform, heart.ad_cancel);
        return win;
    }

    // The "countdown" (Animator, CountdownController) starting rounds on target: btn_start, the hidden result animator "result" and coin button "dbCoins".
    public static CountdownController Countdown(Transform parent, GameObject target, GameObject character, GameObject heartWindow)
    {
        GameObject obj = Make.UI("countdown", parent);
        obj.AddComponent<Animator>();
        var countdown = obj.AddComponent<CountdownController>();
        countdown.targetController = target;
        countdown.character = character;
        countdown.popWindow = heartWindow;
        Make.Button("btn_start", obj.transform, countdown.startClicked);
        countdown.resultAnimatior = Make.UI("result", obj.transform, false).AddComponent<Animator>();
        countdown.dbCoins = Make.Button("dbCoins", obj.transform, countdown.dbCoinsClicked, false).gameObject;
        return countdown;
    }

    // The mini-game tutorial "tt": a button with tt_button, wired to the handler picked (e.g. t => t.disableGame3).
    public static tt_button Tutorial(Transform parent, Func<tt_button, UnityAction> handler)
    {
        Button button = Make.Button("tt", parent, null);
        var tt = button.gameObject.AddComponent<tt_button>();
        button.onClick.AddListener(handler(tt));
        return tt;
    }
}
