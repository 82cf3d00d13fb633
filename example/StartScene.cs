// The "Start" scene: GM_start with the game's managers and sound sources, and the start page.
using UnityEngine;

public static class StartScene
{
    public static void Build()
    {
        Make.Camera();
        // All the managers share this one object. EventManager's Awake finds GameManager and
        // DataLoader with GetComponent on it, and the minigame scripts look up GameManager through
        // GameObject.Find("GM_start").
        GameObject gmObj = Make.Obj("GM_start");
        var loader = gmObj.AddComponent<DataLoader>();
        loader.csv_items = Resources.Load<TextAsset>("csv/items");
        loader.csv_events = Resources.Load<TextAsset>("csv/events");
        loader.csv_animationList = Resources.Load<TextAsset>("csv/animationList");
        loader.csv_questions = Resources.Load<TextAsset>("csv/questions");
        gmObj.AddComponent<MapLoader>();
        gmObj.AddComponent<EventManager>();
        var gm = gmObj.AddComponent<GameManager>();
        gm.se = Make.Audio("se", gmObj.transform);
        gm.se2 = Make.Audio("se2", gmObj.transform);
        // The music source starts out holding bgm_main, so it has a clip from the start. The
        // minigames read its clip name to decide whether to switch to bgm_mini.
        gm.bgm = Make.Audio("bgm", gmObj.transform, "Sound/BGM/bgm_main");
        gm.bgm.loop = true;
        gm.prefab_noAd = Prefabs.noAd;

        GameObject canvas = Make.UI("Canvas_start", null, true, 1080f, 1920f);
        var page = canvas.AddComponent<StartPage>();
        page.GM = gmObj;
        page.lab_version = Make.Text("lab_version", canvas.transform);
        page.btn_start = Make.Button("btn_start", canvas.transform, null);
        // The door's own Button is wired into Door. The door leads to "Main", which
        // Scenes.Register also registers.
        var door = Make.Button("btn_door", canvas.transform, null).gameObject.AddComponent<Door>();
        door.btn_toFitting = door.GetComponent<UnityEngine.UI.Button>();
        door.goToTheScene = "Main";
    }
}
