// The start's scene building (Unity's part): registers the prefabs and every scene's builder with the engine.
using UnityEngine;

public static class Scenes
{
    public const string First = "SplashScene";

    public static void RegisterAll()
    {
        Prefabs.RegisterAll();
        Engine.RegisterScene("SplashScene", SplashScene.Build);
        Engine.RegisterScene("Title", TitleScene.Build);
        Engine.RegisterScene("Game", GameScene.Build);
        Engine.RegisterScene("Result", ResultScene.Build);
        Engine.RegisterScene("SelectScene", SelectScene.Build);
        Engine.RegisterScene("GachaScene", GachaScene.Build);
    }
}
