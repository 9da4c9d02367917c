// The start's scene building (Unity's part): the Game scene and ManagerGame's balance tables.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Game scene and holds its balance tables. It places backgrounds, eight platforms, four
/// lane markers and one instance of every player prefab, with only the saved character active. A
/// shadow and a camera both follow that player, and the scene also gets a coin label and a help
/// overlay. ManagerGame, on the object created first, is given all these references together with
/// the enemy prefabs and the rank, start-mode, coin and background tables. RankRows and
/// StartModeRows build their rows through the small Row, Stage and enemy helpers.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Given to ManagerGame as _speedMoveVertical.
    /// </summary>
    public const float TrackSpeed = -10f;
    public const int ScorePerSecond = 5;
    /// <summary>
    /// Four lane centres 1.5 apart, placed evenly on each side of x 0.
    /// </summary>
    public static readonly float[] LaneX = { -2.25f, -0.75f, 0.75f, 2.25f };

    public static void Build()
    {
        // ManagerGame comes first so that its Start (which gives the current player its Index) runs before the player's.
        var managerObject = Make.Obj("ManagerGame", null, Vector3.zero);
        Make.Managers(AudioName.BGM_IN_GAME);
        Make.Obj("GameManager").AddComponent<GameManager>();

        var backgrounds = Make.Canvas("BackgroundCanvas");
        var bg1 = Make.Image("GameBackground1", backgrounds);
        var bg2 = Make.Image("GameBackground2", backgrounds);
        var bg3 = Make.Image("GameBackground3", backgrounds);

        var platforms = new List<Platform>();
        for (int i = 0; i < 8; i++)
        {
            // Platform z runs from (i - 2) × PlatformLength, so the first two platforms lie behind
            // the origin and the last starts 5 lengths ahead, all with y at -0.1.
            var platform = TitleScene.Platform("Platform" + (i + 1), new Vector3(0f, -0.1f, (i - 2) * TitleScene.PlatformLength));
            platforms.Add(platform.GetComponent<Platform>());
        }

        // Lane markers: only their mesh bounds are read (x range and z depth of a row), so they sit out of the way.
        var lanes = new List<GameObject>();
        for (int i = 0; i < LaneX.Length; i++)
        {
            var lane = Make.Obj("Lane" + (i + 1), null, new Vector3(LaneX[i], -20f, 0f));
            // Each marker's bounds are 1.2 wide and 3 deep around its own lane centre.
            lane.AddComponent<MeshCollider>().sharedMesh = Make.BoundsMesh(Vector3.zero, new Vector3(1.2f, 0.1f, 3f));
            lanes.Add(lane);
        }

        // Every character stands in the scene; the saved one is active, as ManagerGame expects of its _player.
        int current = System.Math.Min(System.Math.Max(Constant.getCurrentCharacter(), 1), Prefabs.CharacterCount);
        var players = new List<PlayerController>();
        PlayerController player = null;
        for (int i = 1; i <= Prefabs.CharacterCount; i++)
        {
            // Prefab i is at index i - 1, and every instance starts at the origin.
            var go = (GameObject)Object.Instantiate(Prefabs.Players[i - 1]);
            go.name = "Player_" + i;
            go.transform.position = Vector3.zero;
            var controller = go.GetComponent<PlayerController>();
            players.Add(controller);
            if (i == current)
            {
                player = controller;
            }
            else
            {
                go.SetActive(false);
            }
        }

        var shadow = Make.Obj("PlayerShadow", null, new Vector3(0f, 0.02f, 0f)).AddComponent<PlayerShadowScript>();
        shadow._player = player;
        shadow._target = player.transform;

        var camera = Make.MainCamera(new Vector3(0f, 5f, -5f), new Vector3(40f, 0f, 0f));
        camera.gameObject.AddComponent<CameraScript>().target = player.transform;

        var ui = Make.Canvas("GameCanvas");
        Make.Text("CoinLabel", ui).gameObject.AddComponent<CoinLabel>();

        var overlay = Make.Canvas("HelpOverlay");
        // The overlay's own Image is fully transparent, and BlackBack above it darkens at 0.6
        // alpha.
        overlay.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        var help = overlay.AddComponent<ControlHelpLanguage>();
        help._blackBack = Make.Image("BlackBack", overlay, 0.6f);
        help._helpJp = Make.Image("HelpJP", overlay);
        help._helpUs = Make.Image("HelpEN", overlay);
        help._tapTopPlay = Make.Image("TapToPlay", overlay);

        var manager = managerObject.AddComponent<ManagerGame>();
        manager._coin = Prefabs.Coin;
        // Index 0 is the ice block and indices 1 to 4 are the dynamic enemies in Prefabs order,
        // which the mapping used by StartModeRows relies on.
        manager._instaneEnemy = new List<GameObject> { Prefabs.IceBlock };
        manager._instaneEnemy.AddRange(Prefabs.DynamicEnemies);
        manager._speedMoveVertical = TrackSpeed;
        manager.scorePerSecond = ScorePerSecond;
        manager._listPlatform = platforms;
        manager._players = players;
        manager._player = player;
        manager._playerShadow = shadow;
        manager._timeCheckPlatform = 0.1f;
        manager._postionNewEnemy = lanes;
        manager._newBallanceGame = RankRows();
        manager._ballanceGame = StartModeRows();
        // Coin rows, like the background rows below, rise in scoreMock.
        manager._ballanceCoins = new List<CoinBallance>
        {
            new CoinBallance { scoreMock = 50, numberOfCoin = 5 },
            new CoinBallance { scoreMock = 150, numberOfCoin = 10 },
            new CoinBallance { scoreMock = 400, numberOfCoin = 15 },
            new CoinBallance { scoreMock = 1000, numberOfCoin = 30 },
        };
        manager._ballanceBg = new List<BackgroundBallance>
        {
            new BackgroundBallance { scoreMock = 40, _bg = bg1 },
            new BackgroundBallance { scoreMock = 120, _bg = bg2 },
            new BackgroundBallance { scoreMock = 100000, _bg = bg3 },
        };
    }

    static NewGameBallance Row(int scoreMock, float speedChase, int numberOfEnemy, float distance, float[] main, float[] additional)
    {
        // The arrays are copied into new lists, so each row owns its own lists.
        return new NewGameBallance
        {
            scoreMock = scoreMock,
            speedChase = speedChase,
            numberOfEnemy = numberOfEnemy,
            distanceBetweenRow = distance,
            mainPercent = new List<float>(main),
            additionalPercent = new List<float>(additional),
        };
    }

    public static List<NewGameBallance> RankRows()
    {
        // There are seven rows. Across them, speedChase climbs from 0 to 3 in steps of 0.5, row
        // distance falls from 14 to 9, and enemies per row go from 1 to 4. Every mainPercent and
        // additionalPercent list sums to 1, and the lists grow longer in the later rows.
        return new List<NewGameBallance>
        {
            Row(30, 0f, 1, 14f, new[] { 0.7f, 0.3f }, new[] { 1f }),
            Row(60, 0.5f, 2, 13f, new[] { 0.4f, 0.5f, 0.1f }, new[] { 0.8f, 0.2f }),
            Row(100, 1f, 2, 12f, new[] { 0.3f, 0.5f, 0.2f }, new[] { 0.7f, 0.3f }),
            Row(160, 1.5f, 3, 11f, new[] { 0.2f, 0.4f, 0.4f }, new[] { 0.6f, 0.3f, 0.1f }),
            Row(250, 2f, 3, 10f, new[] { 0.1f, 0.4f, 0.4f, 0.1f }, new[] { 0.5f, 0.3f, 0.2f }),
            Row(400, 2.5f, 3, 10f, new[] { 0.1f, 0.3f, 0.4f, 0.2f }, new[] { 0.4f, 0.4f, 0.2f }),
            Row(100000, 3f, 4, 9f, new[] { 0.1f, 0.2f, 0.4f, 0.3f }, new[] { 0.3f, 0.4f, 0.3f }),
        };
    }

    static EnemyValue Block(float percent, float size)
    {
        // Blocks keep the default speeds and vary only their Size.
        return new EnemyValue { percent = percent, Size = size };
    }

    static EnemyValue Chaser(float percent, float speedChase)
    {
        // Chasers, verticals and zigzags all fix Size at 1.
        return new EnemyValue { percent = percent, Size = 1f, speedChase = speedChase };
    }

    static EnemyValue Vertical(float percent, float speedVertical)
    {
        return new EnemyValue { percent = percent, Size = 1f, speedVertical = speedVertical };
    }

    static EnemyValue ZigZag(float percent, float speed, float distance, float height)
    {
        return new EnemyValue { percent = percent, Size = 1f, speedZigZag = speed, distanceMove = distance, heightZigZag = height };
    }

    /// <summary>
    /// Each stage pairs a min and max distance with its static and dynamic enemy lists, copied into
    /// new lists.
    /// </summary>
    static GameBallance Stage(int scoreMock, float min, float max, EnemyValue[] statics, EnemyValue[] dynamics)
    {
        return new GameBallance
        {
            scoreMock = scoreMock,
            minDistance = min,
            maxDistance = max,
            staticEnemy = new List<EnemyValue>(statics),
            dynamicEnemy = new List<EnemyValue>(dynamics),
        };
    }

    // Start mode: dynamicEnemy[i] spawns _instaneEnemy[1 + i % 4] (chaser, vertical, zigzag, big chaser).
    public static List<GameBallance> StartModeRows()
    {
        // Here the percents are on a 0–100 scale, and in every stage the static and dynamic
        // percents together add to 100 (for example, 60 + 20 + 20 in the first). In the third
        // stage, dynamic index 3 maps to _instaneEnemy[4], the big chaser. From stage to stage the
        // distance range narrows from 8–12 down to 5–9.
        return new List<GameBallance>
        {
            Stage(50, 8f, 12f,
                new[] { Block(60, 0.5f), Block(20, 0.8f) },
                new[] { Chaser(20, 1f) }),
            Stage(150, 7f, 11f,
                new[] { Block(30, 0.5f), Block(20, 0.8f), Block(10, 1.2f) },
                new[] { Chaser(15, 1.5f), Vertical(15, 3f), ZigZag(10, 2f, 2f, 0.3f) }),
            Stage(400, 6f, 10f,
                new[] { Block(20, 0.5f), Block(15, 0.8f), Block(15, 1.2f) },
                new[] { Chaser(15, 2f), Vertical(15, 4f), ZigZag(10, 3f, 2.5f, 0.3f), Chaser(10, 2.5f) }),
            Stage(100000, 5f, 9f,
                new[] { Block(15, 0.5f), Block(15, 0.8f), Block(15, 1.2f) },
                new[] { Chaser(15, 2.5f), Vertical(15, 5f), ZigZag(15, 3.5f, 3f, 0.4f), Chaser(10, 3f) }),
        };
    }
}
