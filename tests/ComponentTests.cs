/*
 * Runs single components in an otherwise empty engine and checks what they leave on their objects
 * after simulated time: sprite swapping, alpha fading, texture scrolling, motion along the track,
 * camera fitting, a physics push, asset loading and the ad plugin call. Each check reads the value
 * the component writes, such as the CanvasRenderer alpha, the material offset or the camera rect.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    [Fact]
    public void J22_ChangeFrame_SwapsSpriteEveryFifthOfASecond()
    {
        var go = new GameObject("Frame");
        var image = go.AddComponent<Image>();
        // Two names, changing every 0.2 s: nothing is set at 0.1 s, and the changes at 0.2, 0.4
        // and 0.6 s show Frame1, Frame0 and Frame1, checked at 0.3, 0.5 and 0.7 s.
        go.AddComponent<ChangeFrame>()._spriteName = new[] { "Frame0", "Frame1" };

        Engine.Play(0.1f);
        Assert.Null(image.sprite);
        Engine.Play(0.2f);
        Assert.Equal("Frame1", image.sprite.name);
        Engine.Play(0.2f);
        Assert.Equal("Frame0", image.sprite.name);
        Engine.Play(0.2f);
        Assert.Equal("Frame1", image.sprite.name);
    }

    [Fact]
    public void J23_GuiFadeOut_FadesOverTimeFadeThenHolds()
    {
        var go = new GameObject("Fade");
        var image = go.AddComponent<Image>();
        var fade = go.AddComponent<GuiFadeOut>();
        fade._timeFade = 1f;
        fade._timeDelay = 0.5f;

        // The checks at 0.5, 1.0, 1.4, 2.5 and 4.1 s fit a cycle of fading out over 1 s, holding
        // 0.5 s, fading in over 1 s and holding again: half alpha mid-fade, zero through the first
        // hold, full after the fade in, zero after the next fade out.
        Engine.Play(0.5f);
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Engine.Play(0.5f);
        Assert.Equal(0f, image.canvasRenderer.GetAlpha(), 3);
        Engine.Play(0.4f);
        Assert.Equal(0f, image.canvasRenderer.GetAlpha(), 3);
        Engine.Play(1.1f);
        Assert.Equal(1f, image.canvasRenderer.GetAlpha(), 3);
        Engine.Play(1.6f);
        Assert.Equal(0f, image.canvasRenderer.GetAlpha(), 3);
    }

    [Fact]
    public void J24_ScrollTexture_ScrollsOffsetYAtHalfPerSecond()
    {
        var go = new GameObject("Scroll");
        var renderer = go.AddComponent<Renderer>();
        go.AddComponent<ScrollTexture>();

        // Two seconds at 0.5 per second move the y offset to 1, and x stays 0.
        Engine.Play(2f);

        Assert.Equal(0f, renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(1f, renderer.material.mainTextureOffset.y, 3);
    }

    [Fact]
    public void J25_MoveComponent_MovesTowardMinusZAtTrackSpeedWhateverItsSign()
    {
        // The Game scene supplies ManagerGame, whose speed the block follows: 10 units toward
        // minus z in the first second, then 4 more once _speedMoveVertical is a positive 4, so the
        // field's sign does not set the direction.
        Load("Game");
        var block = new GameObject("Block");
        block.AddComponent<MoveComponent>();

        Engine.Play(1f);
        Assert.Equal(-10f, block.transform.position.z, 2);

        ManagerGame.Instance._speedMoveVertical = 4f;
        Engine.Play(1f);
        Assert.Equal(-14f, block.transform.position.z, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J26_UIViewport_FitsRectAndSizeToMarkers()
    {
        // Orthographic size 5 shows 10 units of height, from -5 to 5: markers at y 3 and -1 give a
        // height of 4/10 = 0.4 and a bottom of (-1 + 5)/10 = 0.4. The x span of 2.8125 comes out
        // as half the view width, starting at 0.25, and the size is fullSize 2 times the height
        // share 0.4, which is 0.8.
        var source = new GameObject("Source") { tag = "MainCamera" };
        source.AddComponent<Camera>().orthographicSize = 5f;
        var topLeft = new GameObject("TopLeft");
        topLeft.transform.position = new Vector3(-1.40625f, 3f, 0f);
        var bottomRight = new GameObject("BottomRight");
        bottomRight.transform.position = new Vector3(1.40625f, -1f, 0f);
        var ui = new GameObject("UICamera");
        var viewport = ui.AddComponent<UIViewport>();
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        viewport.fullSize = 2f;

        Engine.Frame();

        var cam = ui.GetComponent<Camera>();
        Assert.Equal(0.25f, cam.rect.x, 4);
        Assert.Equal(0.4f, cam.rect.y, 4);
        Assert.Equal(0.5f, cam.rect.width, 4);
        Assert.Equal(0.4f, cam.rect.height, 4);
        Assert.Equal(0.8f, cam.orthographicSize, 4);
    }

    [Fact]
    public void J27_TestPhysic_SpaceSetsVelocityNineAlongZ()
    {
        var go = new GameObject("Ball");
        var body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        go.AddComponent<TestPhysic>();

        // The body stays at the origin until Space; then one second at 9 along z, with gravity
        // off, puts z near 9 and leaves y at 0.
        Engine.Play(0.5f);
        Assert.Equal(Vector3.zero, go.transform.position);

        Engine.Key(KeyCode.Space);
        Engine.Play(1f);

        Assert.Equal(9f, go.transform.position.z, 1);
        Assert.Equal(0f, go.transform.position.y, 4);
    }

    [Fact]
    public void J32_CacheDataAndProjectSetting_LoadFromResources()
    {
        var data = Path.Combine(AppContext.BaseDirectory, "Resources", "Data");
        Assert.True(File.Exists(Path.Combine(data, "CacheData.asset")));
        Assert.True(File.Exists(Path.Combine(data, "UnityProjectSetting.asset")));

        // Entity loads once and gives the same instance afterwards; the stored assets give stage 1
        // and the Mini game type.
        var cache = CacheData.Entity;
        Assert.NotNull(cache);
        Assert.Same(cache, CacheData.Entity);
        Assert.Equal(1, cache.StageNo);
        Assert.Equal(GameType.Mini, UnityProjectSetting.Entity.GameType);
        Assert.Equal(1, UnityProjectSetting.Entity.StageNum);
    }

    [Fact]
    public void J33_NativePlugin_InitCreatesAndroidPluginInGamePackage()
    {
        new GameObject("AdManager").AddComponent<AdManager>();
        // The console log names the Android plugin class in the game's package and then the wall
        // ad call.
        var log = Log(() => SingletonMonoBehaviour<AdManager>.Instance.ShowWallAd());

        Assert.Contains("jp.co.norvetro.FootBallOnIce.AdPlugin", log);
        Assert.Contains("[Ad] wall ad", log);
    }
}
