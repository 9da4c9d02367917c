// The start's scene building (Unity's part): the SplashScene.
using UnityEngine;

public static class SplashScene
{
    public static void Build()
    {
        Make.MainCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        // Managers is called here with no BGM name, unlike the Title scene, which passes its title
        // BGM.
        Make.Managers();
        Make.Obj("AdManager").AddComponent<AdManager>();

        var canvas = Make.Canvas("SplashCanvas");
        Make.Image("SplashBackground", canvas);
        Make.Image("CompanyLogo", canvas);

        // Added last, once the camera, managers, ad object and splash canvas already exist in the
        // scene.
        Make.Obj("SplashManager").AddComponent<SplashManager>();
    }
}
