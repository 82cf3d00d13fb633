// The "Landing" scene: its controllers and the button that goes on to Start.
using UnityEngine;

public static class LandingScene
{
    public static void Build()
    {
        Make.Camera();
        Make.Obj("LandingController").AddComponent<LandingController>();
        var page = Make.Obj("LandingPageController").AddComponent<LandingPageController>();
        GameObject canvas = Make.UI("Canvas_landing", null, true, 1080f, 1920f);
        Make.Image("img_landing", canvas.transform);
        Make.Button("btn_landing", canvas.transform, page.landing_to_start);
    }
}
