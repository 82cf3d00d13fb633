// The "Landing" scene: its controllers, a walker on arrow keys, a touch camera, and the buttons that go on to Start.
using UnityEngine;
using UnityEngine.UI;

public static class LandingScene
{
    public static void Build()
    {
        Make.Camera().gameObject.AddComponent<MoveCamera>();
        Make.Obj("LandingController").AddComponent<LandingController>();
        var page = Make.Obj("LandingPageController").AddComponent<LandingPageController>();
        GameObject canvas = Make.UI("Canvas_landing", null, true, 1080f, 1920f);
        Make.Image("img_landing", canvas.transform);
        Make.Button("btn_landing", canvas.transform, page.landing_to_start);

        // Kept by btn_backMain through the load, so named unlike anything the later scenes find.
        GameObject walker = Make.Obj("walker");
        walker.AddComponent<Rigidbody2D>().gravityScale = 0f;
        walker.AddComponent<Animator>();
        walker.AddComponent<Main_Character>();
        var back = Make.Button("btn_backMain", canvas.transform, null).gameObject.AddComponent<backMain>();
        back.btn_backMain = back.GetComponent<Button>();
        back.suimui = walker;
        back.top = Make.Obj("top");
        back.goToTheSence = "Start";
    }
}
