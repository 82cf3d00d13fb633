// Registers every scene by the name the game loads and every prefab by the path it loads.
using UnityEngine;

public static class Scenes
{
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Engine.RegisterScene("Landing", LandingScene.Build);
        Engine.RegisterScene("Start", StartScene.Build);
        Engine.RegisterScene("Main", MainScene.Build);
        Engine.RegisterScene("MiniGame_2", MiniGame2Scene.Build);
        Engine.RegisterScene("MiniGame_1", MiniGame1Scene.Build);
        Engine.RegisterScene("MiniGame_3", MiniGame3Scene.Build);
        Engine.Build(Prefabs.Build);
    }
}
