// The start's scene building (Unity's part): the prefab assets, registered for Resources and referenced by the scenes.
using UnityEngine;

/// <summary>
/// Builds every prefab as a static field and registers it with Engine under
/// "GenericGamePlay/Prefabs/" plus its name. RegisterAll must run before any scene builder reads
/// these fields. Inside it, CoinParticle and Shadow come first because Coin and MakeEnemy copy
/// their references. Players are registered through PlayerPath as they are made, and the remaining
/// prefabs are registered at the end. Player and select-character objects are built in centimetres
/// under a 0.01 scale.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// PlayerPath + 3 gives "GenericGamePlay/Prefabs/Player_3", which is the same path Register
    /// would make from the prefab name "Player_3".
    /// </summary>
    public const string PlayerPath = "GenericGamePlay/Prefabs/Player_";
    /// <summary>
    /// This sets the array sizes here and the character loops in the scene builders.
    /// </summary>
    public const int CharacterCount = 11;

    public static GameObject[] Players;
    public static GameObject[] SelectCharacters;
    public static GameObject IceBlock;
    public static GameObject[] DynamicEnemies;
    public static GameObject Coin;
    public static GameObject CoinParticle;
    public static GameObject Shadow;
    public static GameObject TitleShadow;
    public static GameObject TitleIceBlock;

    // Player collider, in the player's centimetres: bottom at the player's own y, so a player at y 0 rests on a platform whose top is 0.
    public const float PlayerRadius = 25f;
    /// <summary>
    /// With the capsule centre at half this height, its bottom sits at the player's own y.
    /// </summary>
    public const float PlayerHeight = 100f;

    public static void RegisterAll()
    {
        CoinParticle = Engine.Prefab("CoinParticle");
        CoinParticle.AddComponent<Animator>();

        // Shadow has to be made before MakeEnemy reads it, and TitleShadow before TitleIceBlock
        // does.
        Shadow = MakeShadow("Shadow", false);
        TitleShadow = MakeShadow("TitleShadow", true);

        Players = new GameObject[CharacterCount];
        SelectCharacters = new GameObject[CharacterCount];
        // Characters are numbered from 1 while the arrays start at 0.
        for (int i = 1; i <= CharacterCount; i++)
        {
            Players[i - 1] = MakePlayer(i);
            Engine.RegisterPrefab(PlayerPath + i, Players[i - 1]);
            SelectCharacters[i - 1] = MakeSelectCharacter(i);
        }

        // The ice block is the only Static enemy, its box is 1 × 0.9 × 1, and only it gets a
        // MoveComponent.
        IceBlock = MakeEnemy("IceBlock", EnemyType.Static, false, new Vector3(1f, 0.9f, 1f));
        IceBlock.AddComponent<MoveComponent>();
        // This order fixes which dynamic enemy fills _instaneEnemy indices 1 to 4 in GameScene.
        DynamicEnemies = new[]
        {
            MakeEnemy("ChaserEnemy", EnemyType.Dynamic, true, new Vector3(0.8f, 0.8f, 0.8f)),
            MakeEnemy("VerticalEnemy", EnemyType.Dynamic, false, new Vector3(0.8f, 0.8f, 0.8f)),
            MakeEnemy("ZigZagEnemy", EnemyType.Dynamic, false, new Vector3(0.8f, 0.8f, 0.8f)),
            MakeEnemy("BigChaserEnemy", EnemyType.Dynamic, true, new Vector3(0.8f, 0.8f, 0.8f)),
        };

        Coin = Engine.Prefab("Coin");
        Coin.tag = "Coin";
        var coinCollider = Coin.AddComponent<BoxCollider>();
        coinCollider.size = new Vector3(0.5f, 0.5f, 0.5f);
        var coinBody = Coin.AddComponent<Rigidbody>();
        // The coin needs a Rigidbody for its collider to take part in physics, but with gravity
        // off it does not fall.
        coinBody.useGravity = false;
        var coin = Coin.AddComponent<CoinScript>();
        coin.particle = CoinParticle;

        TitleIceBlock = Engine.Prefab("TitleIceBlock");
        TitleIceBlock.AddComponent<Animator>();
        TitleIceBlock.AddComponent<TitleMoveComponent>();
        TitleIceBlock.AddComponent<TitleFollow>()._shadow = TitleShadow;

        // Players are already registered inside the loop, so they are left out here.
        Register(CoinParticle, Shadow, TitleShadow, IceBlock, Coin, TitleIceBlock);
        Register(DynamicEnemies);
        Register(SelectCharacters);
    }

    static void Register(params GameObject[] prefabs)
    {
        foreach (var prefab in prefabs)
        {
            // The path comes from the object's name, so for example Coin is registered as
            // "GenericGamePlay/Prefabs/Coin".
            Engine.RegisterPrefab("GenericGamePlay/Prefabs/" + prefab.name, prefab);
        }
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // Because worldPositionStays is false, the local position is taken relative to the parent,
        // scale included.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    static GameObject MakeShadow(string name, bool ignoreGameManager)
    {
        var shadow = Engine.Prefab(name);
        shadow.AddComponent<PlayerShadowScript>()._ignoreGameManager = ignoreGameManager;
        return shadow;
    }

    static GameObject MakePlayer(int index)
    {
        // The player is authored in centimetres, as the ball's bounce range (local z 27 to 45) shows.
        var player = Engine.Prefab("Player_" + index);
        // Scaling by 0.01 turns centimetres into world units, so the Ball at (0, 20, 30) ends up
        // 0.2 up and 0.3 forward, and the 100-tall capsule is 1 unit high.
        player.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        player.tag = "MainPlayer";
        var body = player.AddComponent<Rigidbody>();
        body.useGravity = true;
        // Physics moves the player but never rotates it.
        body.freezeRotation = true;
        player.AddComponent<Animator>();
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0f, PlayerHeight / 2f, 0f);
        capsule.radius = PlayerRadius;
        capsule.height = PlayerHeight;

        Child("Body", player, new Vector3(0f, 50f, 0f));
        var ball = Child("Ball", player, new Vector3(0f, 20f, 30f));
        var ballScript = ball.AddComponent<BallScript>();
        var sphere = ball.AddComponent<SphereCollider>();
        sphere.radius = 20f;
        // The ball's collider starts disabled.
        sphere.enabled = false;

        var controller = player.AddComponent<PlayerController>();
        controller.Speed = 9f;
        controller._ball = ballScript;
        return player;
    }

    static GameObject MakeSelectCharacter(int index)
    {
        var character = Engine.Prefab("SelectCharacter_" + index);
        character.AddComponent<Animator>();
        character.AddComponent<Character>().index = index;
        Child("Body", character, new Vector3(0f, 0f, 0f));
        Child("Head", character, new Vector3(0f, 40f, 0f));
        // The lock ice is tagged "LockSelect" and starts hidden.
        var ice = Child("LockIce", character, new Vector3(0f, 30f, 0f));
        ice.tag = "LockSelect";
        ice.SetActive(false);
        return character;
    }

    static GameObject MakeEnemy(string name, EnemyType type, bool chaser, Vector3 size)
    {
        var enemy = Engine.Prefab(name);
        enemy.tag = "Enemy";
        enemy.AddComponent<BoxCollider>().size = size;
        enemy.AddComponent<Animator>();
        var script = enemy.AddComponent<Enemy>();
        script.enemyType = type;
        script._shadow = Shadow;
        // Only ChaserEnemy and BigChaserEnemy pass true here, and both get a FollowScript with
        // speedChase 1.
        if (chaser)
        {
            enemy.AddComponent<FollowScript>().speedChase = 1f;
        }
        return enemy;
    }
}
