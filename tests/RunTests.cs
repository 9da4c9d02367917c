/*
 * Plays the Game scene frame by frame and checks the run: starting by tap, turning with Space, the
 * track and platforms scrolling toward minus z, scoring over time, coins, ends by enemy or by
 * fall, where the enemy rows are placed and how fast chasers chase. Zigzag drives play with a
 * Space press every 24 frames and stops when the run ends. Its _frame count carries over between
 * calls within one test, so the turn rhythm continues. RankSpawns works out from the spawned
 * enemies' positions which rank tier each row should have taken, and the placement tests compare
 * the enemies against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
    static PlayerController Player => ManagerGame.Instance.getPlayer();

    // Frames of a run with a turn every 0.4 s, until the run ends or the frames are played.
    int _frame;

    /// <summary>
    /// Plays up to the given number of frames, stopping early once the scene leaves Game, the run
    /// ends or stop returns true; all three are checked before each frame.
    /// </summary>
    void Zigzag(int frames, Func<bool> stop = null)
    {
        for (int f = 0; f < frames && Scene == "Game" && !ManagerGame.Instance.isGamEnd && !(stop?.Invoke() ?? false); f++)
        {
            // Presses come when the shared count is 12, 36, 60 and so on: the first turn 12 frames
            // in, then one every 24 frames, which is 0.4 s at 60 frames per second. The key is set
            // before the frame that reads it.
            if (_frame++ % 24 == 12)
            {
                Engine.Key(KeyCode.Space);
            }
            Engine.Frame();
        }
    }

    /// <summary>
    /// Set before a load, this makes the start-mode tests get the stage tables instead of the rank
    /// rows.
    /// </summary>
    static void StartMode() => PlayerPrefs.SetInt(Constant.KEY_BTNSTART_MODE, 1);

    /// <summary>
    /// Active enemies in the order Engine.Objects lists them; RankSpawns treats a change of
    /// currentRow in this order as the start of the next row.
    /// </summary>
    static List<Enemy> Spawned() => Engine.Objects.Select(g => g.GetComponent<Enemy>()).Where(e => e != null && e.gameObject.activeSelf).ToList();

    // The rank row each enemy was spawned from at the start, and the z its row was placed from: a row's
    // projected score is its distance over the track speed times the score rate; interleaved extras (row -1)
    // take their row's tier and, like rows, are placed from the farthest main-row enemy.
    static List<(Enemy enemy, NewGameBallance tier, float from)> RankSpawns()
    {
        var result = new List<(Enemy, NewGameBallance, float)>();
        var tiers = GameScene.RankRows();
        NewGameBallance tier = default;
        // Rows are measured from z 3, and the default tier has a row distance of zero, so the
        // first row is projected from z 3.
        float lastZ = 3f, from = 3f;
        int row = -2;
        foreach (var e in Spawned())
        {
            bool main = e.currentRow != -1;
            if (main && e.currentRow != row)
            {
                // Distance over the track speed gives seconds; the minus turns the negative speed
                // positive, and multiplying by ScorePerSecond gives points, truncated. The
                // projection uses the previous tier's row distance, and the new tier's distance
                // then sets from. At the ratio of 60 z for 30 points used below, a last row at z
                // 50 plus a distance of 10 projects 30 points and takes the first tier whose
                // scoreMock is above 30.
                int score = (int)((lastZ + tier.distanceBetweenRow) / -GameScene.TrackSpeed * GameScene.ScorePerSecond);
                tier = tiers.First(t => score < t.scoreMock);
                row = e.currentRow;
                from = lastZ + tier.distanceBetweenRow;
            }
            else if (!main)
            {
                // An extra is placed from halfway along the current tier's row distance past the
                // last main row.
                from = lastZ + tier.distanceBetweenRow / 2f;
            }
            result.Add((e, tier, from));
            if (main)
            {
                // Only main-row enemies move lastZ, to the farthest one seen, so extras never
                // shift where the next row starts.
                lastZ = Mathf.Max(lastZ, e.transform.position.z);
            }
        }
        return result;
    }

    [Fact]
    public void J10_Run_FirstTapStartsTurnsFlipTrackScrollsScoreGrowsAndLeftBehindIsRemoved()
    {
        // Before the tap, half a second passes with no score, the player centred, Platform5 at
        // rest and ten main rows already spawned.
        UnityEngine.Random.InitState(101);
        Load("Game");
        var player = Find("Player_1").GetComponent<PlayerController>();
        var platform = Find("Platform5").transform;
        var camera = Camera.main.transform;
        Engine.Play(0.5f);
        Assert.Equal(0, GameManager.Instance.getScore());
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(22.66f, platform.position.z, 2);
        Assert.Equal(10, Spawned().Select(e => e.currentRow).Where(r => r >= 0).Distinct().Count());
        Assert.False(Active("GameBackground2"));

        // The tap starts play facing 30 degrees with positive tilt; the Space press 12 frames into
        // Zigzag turns the player to 330, which is -30, and the tilt goes negative.
        Tap();
        Assert.True(GameManager.Instance.IsPlayingGame);
        Assert.False(Active("HelpOverlay"));
        Assert.Equal(30f, player.transform.eulerAngles.y, 1);
        Assert.True(player.AcceleroMeter > 0);
        Zigzag(28);
        Assert.True(player.AcceleroMeter < 0);
        Assert.Equal(330f, player.transform.eulerAngles.y, 1);
        Assert.Contains("SE_Kick", Engine.Sounds);

        // Over 520 frames, behind keeps the lowest z of any enemy or coin. The shadow must share
        // the player's x, and the camera's z must be -5 plus x plus a lean of up to 0.4 toward x's
        // side, reached in full at |x| 2.8: at x 1.4 the lean is 0.2 and the camera z is -3.4. At
        // f 59, 60 frames after z was read, the platform has moved 10 back.
        float z = platform.position.z, behind = 0f;
        for (int f = 0; f < 520; f++)
        {
            Zigzag(1);
            behind = Spawned().Select(e => e.transform.position.z).Concat(All<CoinScript>().Select(c => c.transform.position.z)).Append(behind).Min();
            var x = player.transform.position.x;
            Assert.Equal(x, Find("PlayerShadow").transform.position.x, 3);
            Assert.Equal(-5f + x + (x < 0 ? -1f : 1f) * 0.4f * Mathf.Min(1f, Mathf.Abs(x) / 2.8f), camera.position.z, 2);
            if (f == 59)
            {
                Assert.Equal(z - 10f, platform.position.z, 2);
            }
        }
        Assert.False(ManagerGame.Instance.isGamEnd);
        // Score is ScorePerSecond times 549 sixtieths of a second, truncated. By now rows from 10
        // on exist, the second background shows, the lowest platform is between -30.5 and -19, and
        // neighbouring platforms stay 11.33 apart.
        Assert.Equal((int)(GameScene.ScorePerSecond * 549 / 60f), GameManager.Instance.getScore());
        Assert.Contains(Spawned(), e => e.currentRow >= 10);
        Assert.True(Active("GameBackground2"));
        var platforms = All<Platform>().Select(p => p.transform.position.z).OrderBy(p => p).ToList();
        Assert.InRange(platforms[0], -30.5f, -19f);
        // Skip(1).Zip pairs each platform with the one before it, so First - Second is each gap.
        Assert.All(platforms.Skip(1).Zip(platforms), p => Assert.Equal(11.33f, p.First - p.Second, 2));
        Assert.Empty(Engine.Exceptions);
        // Nothing ever reached below -10.3, so enemies and coins left behind are gone soon after
        // passing.
        Assert.InRange(behind, -10.3f, 0f);
    }

    [Fact]
    public void J11_StartMode_SingleEnemiesAtRandomGapsFromTheStageTables()
    {
        StartMode();
        UnityEngine.Random.InitState(5);
        Load("Game");
        // Start mode places ten single enemies, the nearest at z 3 and each next one 7 to 12
        // further on. Static ones are IceBlocks at y 0.45, scaled 0.5 or 0.8; dynamic ones sit at
        // y 0.65, scaled 1.
        var enemies = Spawned().OrderBy(e => e.transform.position.z).ToList();
        Assert.Equal(10, enemies.Count);
        Assert.Equal(3f, enemies[0].transform.position.z, 3);
        for (int i = 1; i < enemies.Count; i++)
        {
            Assert.InRange(enemies[i].transform.position.z - enemies[i - 1].transform.position.z, 7f, 12f);
        }
        foreach (var e in enemies)
        {
            bool block = e.enemyType == EnemyType.Static;
            Assert.Equal(block, e.name.StartsWith("IceBlock"));
            Assert.Equal(block ? 0.45f : 0.65f, e.transform.position.y, 3);
            Assert.Contains(e.transform.localScale.x, block ? new[] { 0.5f, 0.8f } : new[] { 1f });
        }
        Assert.Contains(enemies, e => e.enemyType == EnemyType.Dynamic);

        Tap();
        // After 300 frames, the ZigZag enemies spawned by then carry speed 2, distance 2 and
        // height 0.3.
        Zigzag(300);
        var zigzags = Spawned().Where(e => e.name.StartsWith("ZigZag")).ToList();
        Assert.NotEmpty(zigzags);
        Assert.All(zigzags, e => Assert.Equal(new[] { 2f, 2f, 0.3f }, new[] { e._speedMoveZigZag, e._distanceMove, e._heightZigZag }));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_Coins_CollectingSavesTotalShowsItAndPlaysEffect()
    {
        UnityEngine.Random.InitState(0);
        Load("Game");
        Tap();
        // Plays until the first coin is taken, up to 400 frames: one coin is saved under KEY_COIN,
        // shown on the label, heard and answered with a particle.
        Zigzag(400, () => Constant.getTotalCoin() > 0);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.KEY_COIN));
        Assert.Equal("1", Label("CoinLabel"));
        Assert.Contains("SE_Coin", Engine.Sounds);
        Assert.NotNull(Find("CoinParticle(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_Coins_ACoinOnAStaticBlockMovesOffIt()
    {
        StartMode();
        UnityEngine.Random.InitState(5);
        Load("Game");
        var block = Spawned().First(e => e.enemyType == EnemyType.Static);
        // A coin put on a static block is moved off it within one frame. It goes 2.5 inside the
        // block's left edge when the block is left of centre, else 3 inside its right edge, at
        // height 1.025 with z kept. For a block box from -3 to -1, the coin goes to x -0.5.
        var coin = All<CoinScript>().First();
        var at = block.transform.position;
        coin.transform.position = at;
        Engine.Frame();
        var box = block.GetComponent<BoxCollider>().bounds;
        float x = at.x < 0 ? box.min.x + 2.5f : box.max.x - 3f;
        Assert.Equal(new Vector3(x, 1.025f, at.z), coin.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J13_EnemyHit_DiesShakesSlidesBackThenResultWithScoreAndHighScore()
    {
        UserData.HighScore = 1;
        UnityEngine.Random.InitState(2);
        Load("Game");
        Tap();
        // With seed 2 the player hits an enemy within 600 frames.
        Zigzag(600);
        var player = Player;
        Assert.True(player.getIsDead());
        Assert.Equal("Die", player.GetComponent<Animator>().state);
        Assert.Contains("SE_Hit_enemy", Engine.Sounds);
        int score = GameManager.Instance.getScore();
        float z = player.transform.position.z, y = player.transform.position.y;
        var shadow = Find("PlayerShadow").transform;
        float shadowZ = shadow.position.z;
        // 0.2 s after death the camera is off its resting rotation of 40,0,0, the player has slid
        // back in z and the shadow trails by at most 1.
        Engine.Play(0.2f);
        Assert.NotEqual(new Vector3(40f, 0f, 0f), Camera.main.transform.eulerAngles);
        Assert.True(player.transform.position.z < z);
        Assert.InRange(shadow.position.z, shadowZ - 1f, shadowZ);
        Engine.Play(0.5f);
        Assert.Equal("Game", Scene);
        // After 0.5 s more the scene is still Game, and every frame until Result keeps the
        // player's height, so this end is not a fall: no fall sound, and the score is stored as
        // CurrentScore and raises the high score from 1.
        while (Scene == "Game")
        {
            Engine.Frame();
            Assert.Equal(y, player.transform.position.y, 2);
        }
        Assert.DoesNotContain("SE_Fall", Engine.Sounds);
        Assert.Equal("Result", Scene);
        Assert.Equal(score, CacheData.Entity.CurrentScore);
        Assert.Equal(score, UserData.HighScore);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J14_Fall_OffTheIceEndsTheRunAndOpensResult()
    {
        // With no turns the player leaves the ice within 1.2 s; the fall ends the run with a fall
        // sound and a score of 4 to 6, and leaves the high score of 100 unchanged.
        UserData.HighScore = 100;
        Load("Game");
        Tap();
        Engine.Play(1.2f);
        Assert.Equal("Result", Scene);
        Assert.Contains("SE_Fall", Engine.Sounds);
        Assert.Equal(100, UserData.HighScore);
        Assert.InRange(CacheData.Entity.CurrentScore, 4, 6);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J15_Retry_FirstTapOnOverlayStartsTheRunAt30Degrees()
    {
        Constant.setCurrentDateTime();
        // Retry leaves Result for Game with the retry flag set, the English help hidden and the
        // black backing transparent.
        Load("Result");
        Tap("RetryButton");
        Assert.Equal("Game", Scene);
        Assert.True(Constant.isRetryTouch());
        Assert.False(Active("HelpEN"));
        Assert.Equal(0f, Find("BlackBack").GetComponent<CanvasRenderer>().GetAlpha());
        var tap = Find("TapToPlay").GetComponent<UnityEngine.UI.Image>();
        var platform = Find("Platform5").transform;
        float z = platform.position.z;
        // The tap-to-play image blinks: about half alpha at 0.25 s, near zero at 0.5 s.
        Engine.Play(0.25f);
        Assert.InRange(tap.color.a, 0.3f, 0.7f);
        Engine.Play(0.25f);
        Assert.InRange(tap.color.a, 0f, 0.1f);
        // A plain tap does not start play: the player keeps 0 degrees and a score of 0, though the
        // platform has moved more than 5 back since the load. Only the tap on HelpOverlay starts
        // the run, clears the retry flag and turns the player to 30 degrees.
        Tap();
        Assert.False(GameManager.Instance.IsPlayingGame);
        Assert.Equal(0f, Player.transform.eulerAngles.y);
        Assert.True(platform.position.z < z - 5f);
        Assert.Equal(0, GameManager.Instance.getScore());

        Tap("HelpOverlay");
        Engine.Play(0.1f);
        Assert.False(Constant.isRetryTouch());
        Assert.True(GameManager.Instance.IsPlayingGame);
        Assert.Equal(30f, Player.transform.eulerAngles.y, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_ManagerGame_EnemiesLeftBehindAreRemovedInterleavedOnesToo()
    {
        UnityEngine.Random.InitState(1);
        Load("Game");
        Tap();
        // Up to three extras are moved 10 behind the player; 30 frames later each one compares
        // equal to null, so it has been removed, and the run goes on.
        var extras = Spawned().Where(e => e.currentRow == -1).Take(3).ToList();
        Assert.NotEmpty(extras);
        foreach (var e in extras)
        {
            e.transform.position = new Vector3(e.transform.position.x, e.transform.position.y, Player.transform.position.z - 10f);
        }
        Zigzag(30);
        Assert.False(ManagerGame.Instance.isGamEnd);
        Assert.All(extras, e => Assert.True(e == null));
    }

    [Fact]
    public void Rule_ManagerGame_RowsTakeTheTierOfTheirProjectedScoreInDistinctLanes()
    {
        UnityEngine.Random.InitState(3);
        Load("Game");
        var spawns = RankSpawns();
        // At least two tiers must be used. Enemies are grouped by row and by the z they were
        // placed from. A main row holds at most one enemy per mainPercent entry, and an extras
        // group at most one fewer than its additionalPercent entries. Each enemy has its own lane,
        // lies within 3 beyond its from and sits within 0.61 of its lane's x.
        Assert.True(spawns.Select(s => s.tier.scoreMock).Distinct().Count() >= 2);
        foreach (var group in spawns.GroupBy(s => (s.enemy.currentRow, s.from)))
        {
            var tier = group.First().tier;
            bool main = group.Key.currentRow != -1;
            float from = group.Key.from;
            Assert.True(group.Count() <= (main ? tier.mainPercent.Count : tier.additionalPercent.Count - 1));
            Assert.Equal(group.Count(), group.Select(s => s.enemy.currentIndex).Distinct().Count());
            foreach (var (e, _, _) in group)
            {
                Assert.InRange(e.transform.position.z, from - 0.01f, from + 3.01f);
                Assert.InRange(e.transform.position.x, GameScene.LaneX[e.currentIndex] - 0.61f, GameScene.LaneX[e.currentIndex] + 0.61f);
            }
        }
        Assert.Empty(Engine.Exceptions);
    }

    // Rank rows before the empty tier project under 30 points (under 60 ahead), the rows after it 60
    // or more (120 ahead).
    [Fact]
    public void Rule_ManagerGame_AnEmptyRankTierWithRowsAheadLeavesAGap()
    {
        UnityEngine.Random.InitState(3);
        // LoadScene without Frame lets the tables be swapped before the first frame spawns
        // anything. Tier 1 gets zero enemies. The 63 bound leaves room for a row placed just under
        // 60 to reach its 3 units of depth.
        Engine.LoadScene("Game");
        var rows = GameScene.RankRows();
        var empty = rows[1];
        empty.numberOfEnemy = 0;
        rows[1] = empty;
        ManagerGame.Instance._newBallanceGame = rows;
        Engine.Frame();
        var rowZ = Spawned().Where(e => e.currentRow >= 0).GroupBy(e => e.currentRow).Select(g => g.Min(e => e.transform.position.z)).ToList();
        Assert.Equal(10, rowZ.Count);
        Assert.Contains(rowZ, z => z < 63f);
        Assert.DoesNotContain(rowZ, z => z >= 63f && z < 120f);
    }

    // Start mode's first stage ends at 30 points (60 ahead) and the second, up to 150, is empty: the
    // next enemy goes where 151 points are reached, 302 ahead.
    [Fact]
    public void Rule_ManagerGame_AnEmptyStartStageWithEnemiesAheadLeavesAGap()
    {
        // The tables are swapped before the first frame here too, with stage 0 cut to 30 points
        // and stage 1 left without enemies. The 72 bound leaves room past 60 for one more gap of
        // up to 12, the largest J11 accepts.
        StartMode();
        UnityEngine.Random.InitState(5);
        Engine.LoadScene("Game");
        var stages = GameScene.StartModeRows();
        var first = stages[0];
        first.scoreMock = 30;
        stages[0] = first;
        var empty = stages[1];
        empty.staticEnemy = new List<EnemyValue>();
        empty.dynamicEnemy = new List<EnemyValue>();
        stages[1] = empty;
        ManagerGame.Instance._ballanceGame = stages;
        Engine.Frame();
        var z = Spawned().Select(e => e.transform.position.z).ToList();
        Assert.Equal(10, z.Count);
        Assert.Contains(z, v => v < 60f);
        Assert.DoesNotContain(z, v => v >= 72f && v < 302f);
    }

    [Fact]
    public void Rule_Player_VelocityClampedTo0_52And0_8OfSpeedAndFallEndsAt0_05Below()
    {
        UnityEngine.Random.InitState(0);
        Load("Game");
        var player = Player;
        var manager = ManagerGame.Instance;
        float speed = Mathf.Abs(player.Speed);
        Tap();
        // One Space at frame 30 turns back. y is read before each frame, so the run must end in
        // exactly the frame that starts with the player at or below -0.05.
        float max = 0, min = 0, y = 0;
        for (int f = 0; f < 200 && !manager.isGamEnd; f++)
        {
            if (f == 30)
            {
                Engine.Key(KeyCode.Space);
            }
            y = player.transform.position.y;
            Engine.Frame();
            max = Mathf.Max(max, player.Velocity);
            min = Mathf.Min(min, player.Velocity);
            Assert.True(manager.isGamEnd == y <= -0.05f);
        }
        Assert.True(manager.isGamEnd);
        Assert.False(player.GetComponent<Animator>().state == "Die");
        // Velocity stays between -0.8 and 0.52 times the size of Speed and reaches both limits,
        // and the fall ends the run without the Die animation.
        Assert.Equal(0.52f * speed, max, 3);
        Assert.Equal(-0.8f * speed, min, 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_ManagerGame_EachChaserChasesAtItsTableRowsSpeedInRankMode()
    {
        UnityEngine.Random.InitState(3);
        Load("Game");
        // After one more frame, each chaser's FollowScript holds its tier's speedChase, at least
        // one of them above 0, while the first dynamic prefab keeps 1, so the speed is set on the
        // spawned copies only.
        Engine.Frame();
        var chasers = RankSpawns().Where(s => s.enemy.GetComponent<FollowScript>() != null).ToList();
        Assert.Contains(chasers, s => s.tier.speedChase > 0);
        Assert.All(chasers, s => Assert.Equal(s.tier.speedChase, s.enemy.GetComponent<FollowScript>().speedChase));
        Assert.Equal(1f, Prefabs.DynamicEnemies[0].GetComponent<FollowScript>().speedChase);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_ManagerGame_EachChaserChasesAtItsStageSpeedInStartModeAndThePrefabKeepsItsOwn()
    {
        StartMode();
        UnityEngine.Random.InitState(1254);
        Load("Game");
        Engine.Frame();
        var stages = GameScene.StartModeRows();
        // Taking enemies nearest first, each is matched to a stage from its projected score, using
        // a gap of at least stage 0's minDistance from the enemy before it. Chasers named Big read
        // the stage's fourth dynamic entry; the others read the first.
        float lastZ = 3f;
        var chasers = new List<(FollowScript follow, float speed)>();
        foreach (var e in Spawned().OrderBy(e => e.transform.position.z))
        {
            float z = e.transform.position.z;
            int score = (int)((lastZ + Mathf.Max(z - lastZ, stages[0].minDistance)) / -GameScene.TrackSpeed * GameScene.ScorePerSecond);
            var stage = stages.First(s => score < s.scoreMock);
            if (e.GetComponent<FollowScript>() != null)
            {
                chasers.Add((e.GetComponent<FollowScript>(), stage.dynamicEnemy[e.name.StartsWith("Big") ? 3 : 0].speedChase));
            }
            lastZ = z;
        }
        // Seed 1254 gives at least one table speed other than 1, so the check can tell the table's
        // speed from the prefab's 1, which every prefab keeps.
        Assert.Contains(chasers, c => c.speed != 1f);
        Assert.All(chasers, c => Assert.Equal(c.speed, c.follow.speedChase));
        Assert.All(Prefabs.DynamicEnemies.Select(p => p.GetComponent<FollowScript>()).Where(c => c != null), c => Assert.Equal(1f, c.speedChase));
        Assert.Empty(Engine.Exceptions);
    }
}
