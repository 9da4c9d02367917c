/*
 * Runs the endless-runner loop. At start it turns on the chosen player skin, shows the first
 * background and spawns ten enemy batches ahead of the player. Each frame it then scrolls the
 * platforms and adds to the score, and every _timeCheckPlatform seconds it recycles platforms and
 * removes at most one passed enemy and one passed coin. _mode picks one of two spawn paths:
 * RANK_MODE builds rows of lane-placed enemies from _newBallanceGame, while START_MODE places
 * single enemies from _ballanceGame. Both paths predict the score at which the new spawn will be
 * reached and use it to pick the active tables, starting a coin batch or a background fade when
 * those change. Removing a passed enemy starts the next spawn, so batches keep appearing ahead.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerGame : SingletonMonoBehaviour<ManagerGame>
{
    public GameObject _coin;
    /// <summary>
    /// Enemy prefabs: index 0 is used for static enemies and indexes 1 to 4 for dynamic ones.
    /// RANK_MODE rows always use index 1.
    /// </summary>
    public List<GameObject> _instaneEnemy;
    /// <summary>
    /// Scroll speed along Z for the platforms. Spawn timing divides distances by it and takes the
    /// absolute value, so its sign only sets the direction, and it must be nonzero.
    /// </summary>
    public float _speedMoveVertical;
    /// <summary>
    /// Points per second. It also turns a distance into a predicted score when tables are chosen.
    /// </summary>
    public int scorePerSecond;
    public List<Platform> _listPlatform;
    public List<PlayerController> _players;
    public PlayerController _player;
    public PlayerShadowScript _playerShadow;
    public float _timeCheckPlatform;
    private float countTime; // xac dinh thoi gian nhat dinh thi check pos cua Platform den khi = thtgnd thi mowis check

    /// <summary>
    /// Kept as a float so fractional per-frame gains add up; only the truncated int is passed to
    /// GameManager.
    /// </summary>
    private float _currentScore;

    private int _numberCoinRetain;
    private float _randomEnemyDistance; // khoang cach giua cac lan spawn

    public List<CoinBallance> _ballanceCoins;
    int _totalCoin; //so luong xu duoc nhat dc
    private CoinBallance _currentCoinBallance;

    public List<GameBallance> _ballanceGame;
    private GameBallance _currentGameBallance;

    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check even when nothing
    /// has subscribed.
    /// </summary>
    public event Action<int> onChangeCoin = (a) => { };

    public bool isGamEnd { get; set; } = false;

    private int _totalEnemy = 0; // tổng số quái đã được spawm
    private float _startZPostion; // toạ độ Z xuất hiện của quái
    /// <summary>
    /// Lane areas for RANK_MODE rows, indexed 0 to 3. Each one needs a MeshCollider whose bounds
    /// give the random X and Z range.
    /// </summary>
    public List<GameObject> _postionNewEnemy;
    public List<NewGameBallance> _newBallanceGame;
    private NewGameBallance _currentNewGameBallance;
    int _totalRow = 0; //tổng số lần spawm enemy

    public List<BackgroundBallance> _ballanceBg;
    private BackgroundBallance _currentBgBallance;

    public int getTotalCoin() => _totalCoin;
    /// <summary>
    /// The Z after which the next coin batch starts. spawnCoin moves it forward for each coin and
    /// then resets it.
    /// </summary>
    private float LastZCoin { get; set; }
    List<CoinScript> _coins;
    /// <summary>
    /// Every live enemy. Spawn methods append to it, checkEnemy removes from it, and
    /// getLastZOfEnemy scans it to place the next batch.
    /// </summary>
    List<Enemy> _enemies;

    /// <summary>
    /// Highest row whose passing has already produced a replacement row. It starts at -1 so that
    /// row 0 qualifies.
    /// </summary>
    int _currentRow = -1;
    /// <summary>
    /// Entries chosen by spawnEnemyCall in the current table's static or dynamic list, read by
    /// spawnEnemy straight after.
    /// </summary>
    int staticIndex = 0;
    int dynamicIndex = 0;
    public GameMode _mode;

    public PlayerController getPlayer()
    {
        return _player;
    }

    void Start()
    {
        // vSync is turned off so that the target frame rate from Constant takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = Constant.getfps();

        Vector3 pos = _player.transform.position;
        int currentSkin = Constant.getCurrentCharacter();
        // Skins are numbered from 1: the player at index i is used when the stored skin equals i +
        // 1, and all others are disabled. With no match, _player stays the one assigned in the
        // scene.
        for (int i = 0; i < _players.Count; i++)
        {
            PlayerController p = _players[i];
            if (currentSkin == i + 1)
            {
                p.Index = currentSkin;
                p.gameObject.SetActive(true);
                p.setInitSpeed(-0.9f * _speedMoveVertical);
                p.transform.position = pos;
                _playerShadow._player = p;
                _playerShadow._target = p.transform;

                _player = p;
            }
            else
            {
                p.gameObject.SetActive(false);
            }

        }

        // The mode is read from PlayerPrefs as an int cast to GameMode; a missing key gives 0.
        _mode = (GameMode)PlayerPrefs.GetInt(Constant.KEY_BTNSTART_MODE);
        _totalCoin = Constant.getTotalCoin();//lay tong so xu nguoi choi da nhat duoc

        onChangeCoin(_totalCoin);
        isGamEnd = false;
        staticIndex = 0;
        dynamicIndex = 0;
        _currentScore = 0;
        countTime = 0;
        _enemies = new List<Enemy>();
        _coins = new List<CoinScript>();
        // Coins and enemies start 3 units ahead of the player.
        LastZCoin = _player.transform.position.z + 3;
        _startZPostion = _player.transform.position.z + 3;

        // Only the first background starts visible; the others are faded to zero alpha at once and
        // disabled. _isAppear records which one has been shown, and each changed element is stored
        // back into the list so the flag is kept.
        for (int i = 0; i < _ballanceBg.Count; i++)
        {
            var w = _ballanceBg[i];
            if (i != 0)
            {
                w._isAppear = false;
                w._bg.DOFade(0, 0f);
                w._bg.gameObject.SetActive(false);
            }
            else
            {
                w._isAppear = true;
            }
            _ballanceBg[i] = w;
        }

        _totalEnemy = 0;
        // In RANK_MODE each call adds a whole row and in START_MODE a single enemy.
        for (int i = 0; i < 10; i++) //spawm ra trc 10 enemy
        {
            switch (_mode)
            {
                case GameMode.RANK_MODE:
                    spawnNewEnemy(); // spawm một hàng enemy
                    break;
                case GameMode.START_MODE:
                    spawnEnemyCall();
                    break;
            }
        }
    }

    /// <summary>
    /// Turns the player with DOTween to a Y angle of 30 degrees over 0.1 seconds, keeping the X and
    /// Z angles.
    /// </summary>
    public void transformPlayerRotationWhenGameStart()
    {
        _player.transform.DORotate(new Vector3(_player.transform.eulerAngles.x, 30, _player.transform.eulerAngles.z), 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        // While this holds, the player is kept unrotated and the platforms keep scrolling and
        // recycling. Score and spawning are skipped by the early return.
        if (Constant.isRetryTouch()) //neu nhan thu might thi k movepos cua platform
        {
            _player.transform.eulerAngles = new Vector3(0, 0, 0);
            checkPosPlatform();
            foreach (Platform item in _listPlatform)
            {
                item.transform.AddPositionZ(_speedMoveVertical * Time.deltaTime);
            }
            return;
        }

        if (!GameManager.Instance.IsPlayingGame || Instance.isGamEnd)
            return;

        // For example, 10 points per second at 60 fps adds about 0.167 per frame.
        _currentScore += scorePerSecond * Time.deltaTime;
        GameManager.Instance.updateScore((int)_currentScore);

        countTime += Time.deltaTime; //cu sau moi x thoi gian thi spawm coin
        // Cleanup runs on this timer rather than every frame.
        if (countTime > _timeCheckPlatform)
        {
            countTime = 0;
            checkPosPlatform(); //check platform phia sau
            checkEnemy(); // move enemy and check if enemy di qua player
            checkRemoveCoin();
        }

        //tao hieu ung chay 
        foreach (Platform item in _listPlatform)
        {
            item.transform.AddPositionZ(_speedMoveVertical * Time.deltaTime);
        }

    }

    void checkEnemy()
    {
        // An enemy 9 or more units behind the player in Z is destroyed together with its shadow,
        // and a new spawn replaces it.
        foreach (var item in _enemies)
        {
            float distance = _player.transform.position.z - item.transform.position.z;
            if (distance >= 9)
            {
                int row = item.currentRow;

                // Removing from the list inside the foreach only works because the loop breaks
                // right after; going on would make the enumerator throw.
                _enemies.Remove(item);
                item.destroyShadow();
                //Destroy object
                Destroy(item.gameObject);
                Destroy(item);

                // RANK_MODE spawns one new row the first time any enemy of a higher row passes, so
                // a row of three enemies yields one row. Interleaved enemies carry row -1 and
                // never trigger a spawn. START_MODE replaces each enemy one for one.
                switch (_mode)
                {
                    case GameMode.RANK_MODE:
                        if (row > _currentRow && item.currentRow != -1)
                        {
                            _currentRow = row;
                            spawnNewEnemy();
                        }
                        break;
                    case GameMode.START_MODE:
                        spawnEnemyCall();
                        break;
                }
                break;
            }
        }
    }

    #region spawm vat can
    /// <summary>
    /// Table entries count as equal when their scoreMock thresholds match; spawning uses this to
    /// detect a table change.
    /// </summary>
    private bool compareBallance(GameBallance b1, GameBallance b2)
    {
        return b1.scoreMock == b2.scoreMock;
    }

    private bool compareCoinBallance(CoinBallance c1, CoinBallance c2)
    {
        return c1.scoreMock == c2.scoreMock;
    }

    private bool compareBgBallance(BackgroundBallance b1, BackgroundBallance b2)
    {
        return b1.scoreMock == b2.scoreMock;
    }

    /// <summary>
    /// Adds one RANK_MODE row. It predicts the score at which the row will be reached, selects the
    /// row, coin and background tables, picks how many lanes to fill, and then adds extra enemies.
    /// </summary>
    void spawnNewEnemy()
    {
        float distance = getLastZOfEnemy() + _currentNewGameBallance.distanceBetweenRow; // khoang cach system _totalEnemy gan nhat voi enemy vua new ra
        // Predicted score is the seconds needed to scroll to the row times scorePerSecond, plus
        // the current score. For example, Z 20 at speed -5 is 4 seconds away, which gives 140 with
        // 10 points per second and a score of 100.
        float timeToCreateRow = Mathf.Abs(distance / _speedMoveVertical);
        float realScore = timeToCreateRow * scorePerSecond + GameManager.Instance.getScore();
        int s = (int)realScore;
        float lastScore = 0;
        // Tables rise by scoreMock. The entry whose range, from the previous threshold up to its
        // own, contains the score is chosen, so thresholds 100 and 300 select the second entry for
        // 140. If no range matches, the previous selection stays.
        foreach (var item in _newBallanceGame)
        {
            if (s >= lastScore && s < item.scoreMock)
            {
                _currentNewGameBallance = item;
                break;
            }
            lastScore = item.scoreMock;
        }

        var current = _currentCoinBallance;
        lastScore = 0;
        foreach (var item in _ballanceCoins)
        {
            if (s >= lastScore && s < item.scoreMock)
            {
                _currentCoinBallance = item;
                break;
            }
            lastScore = item.scoreMock;
        }

        // A change of coin table starts a coin batch at the row's Z.
        if (!compareCoinBallance(current, _currentCoinBallance))
        {
            LastZCoin = distance;
            spawnCoin();
        }

        var currentBg = _currentBgBallance;
        lastScore = 0;
        // Backgrounds use the current score, not the predicted one. lastScore stays 0 here, so the
        // first entry whose scoreMock exceeds the score is picked, and currentBg ends as the entry
        // just before it.
        float iscore = GameManager.Instance.getScore(); // lay score cua player
        foreach (var item in _ballanceBg)
        {
            if (iscore >= lastScore && iscore < item.scoreMock)
            {
                _currentBgBallance = item;
                break;
            }
            else
            {
                currentBg = item;
            }
        }

        // _isAppear makes each background fade in only once; the matching entry is flagged after
        // the fade starts.
        if (!compareBgBallance(currentBg, _currentBgBallance))
            if (!_currentBgBallance._isAppear)
            {
                changeBackground();
                for (int i = 0; i < _ballanceBg.Count; i++)
                {
                    if (_ballanceBg[i].scoreMock == _currentBgBallance.scoreMock)
                    {
                        var w = _ballanceBg[i];
                        w._isAppear = true;
                        _ballanceBg[i] = w;
                    }
                }
            }

        // An entry with zero enemies moves the start Z 2 past the furthest enemy and retries; this
        // recurses until a table with enemies is selected, then the start Z is put back.
        if (_currentNewGameBallance.numberOfEnemy == 0)
        {
            float startZ = _startZPostion;
            _startZPostion = getLastZOfEnemy() + 2;
            spawnNewEnemy();
            _startZPostion = startZ;
            return;
        }

        List<int> listRandom = new List<int>();
        int percent = 0;
        // mainPercent fractions are summed times 100 against a roll of 0 to 99. The first index i
        // whose running sum exceeds the roll gives i + 1 enemies: for 0.2, 0.5, 0.3 a roll of 45
        // gives 2. If the fractions sum below the roll, the row gets no enemies.
        int ran = UnityEngine.Random.Range(0, 100);
        float sum = 0;
        for (int i = 0; i < _currentNewGameBallance.mainPercent.Count; i++)
        {
            sum += _currentNewGameBallance.mainPercent[i] * 100;
            if (ran < sum)
            {
                percent = i + 1;
                break;
            }
        }

        int numberOfEnemy = percent;
        // Each enemy gets a distinct lane from 0 to 3. A taken lane is rerolled and the scan
        // restarts from the first entry, because j = -1 becomes 0 after the increment. This means
        // at most four lanes can be filled.
        for (int i = 0; i < numberOfEnemy; i++)
        {
            int random = UnityEngine.Random.Range(0, 4);
            bool b = false;
            while (!b)
            {
                if (listRandom.Count > 0)
                {
                    for (int j = 0; j < listRandom.Count; j++)
                    {
                        if (listRandom[j] == random)
                        {
                            random = UnityEngine.Random.Range(0, 4);
                            j = -1;
                        }
                        else
                            continue;
                    }
                    b = true;
                }
                else
                    b = true;
            }

            listRandom.Add(random);
        }

        // The row sits one row gap past the furthest enemy. Each enemy gets a random X inside its
        // lane's collider bounds and a Z offset within the collider's depth.
        float lastZ = getLastZOfEnemy() + _currentNewGameBallance.distanceBetweenRow;
        string s1 = " ";
        for (int i = 0; i < listRandom.Count; i++)
        {
            GameObject g = Instantiate(_instaneEnemy[1], transform);
            Enemy e = g.GetComponent<Enemy>();
            e.enemyType = EnemyType.Dynamic;
            e._speedChase = _currentNewGameBallance.speedChase;
            e.currentIndex = listRandom[i];
            // checkEnemy uses this row number to trigger the next row.
            e.currentRow = _totalRow;
            _enemies.Add(e);

            int index = listRandom[i];
            MeshCollider m = _postionNewEnemy[index].GetComponent<MeshCollider>();
            s1 += index + " ";
            float extra = 0;
            float randomX = UnityEngine.Random.Range(m.bounds.min.x + extra, m.bounds.max.x - extra);
            float randomZ = lastZ + UnityEngine.Random.Range(extra, m.bounds.size.z - extra);
            float y = _totalEnemy % 2 == 0 ? 0.67f : 0.67f;
            e.transform.position = new Vector3(
                randomX,
                y,
                randomZ);

            // In rows of three or four, enemies at even positions get a Rigidbody without gravity.
            if (listRandom.Count > 2 && i % 2 == 0)
            {
                var r = e.gameObject.AddComponent<Rigidbody>();
                r.useGravity = false;
            }
        }
        // Extras are placed before _totalRow moves on, using a furthest Z that already includes
        // this row.
        spawnInterleavedEnemy();
        _totalRow++;
    }

    //sinh ra 1 số enemy phụ thêm | V1
    void spawnInterleavedEnemy()
    {


        int percent = 0;
        // Rolled like mainPercent, but the count is the index itself, so the first entry means no
        // extras. For 0.5, 0.3, 0.2 a roll of 60 gives 1.
        int ran = UnityEngine.Random.Range(0, 100);
        float sum = 0;
        for (int i = 0; i < _currentNewGameBallance.additionalPercent.Count; i++)
        {
            sum += _currentNewGameBallance.additionalPercent[i] * 100;
            if (ran < sum)
            {
                percent = i;
                break;
            }
        }
        int numberOfEnemy = percent;
        if (numberOfEnemy == 0)
            return;

        List<int> listRandom = new List<int>();
        for (int i = 0; i < numberOfEnemy; i++)
        {
            int random = UnityEngine.Random.Range(0, 4);
            bool b = false;
            while (!b)
            {
                if (listRandom.Count > 0)
                {
                    for (int j = 0; j < listRandom.Count; j++)
                    {
                        if (listRandom[j] == random)
                        {
                            random = UnityEngine.Random.Range(0, 4);
                            j = -1;
                        }
                        else
                            continue;
                    }
                    b = true;
                }
                else
                    b = true;
            }

            listRandom.Add(random);
        }

        // Extras go half a row gap past the row just spawned.
        float lastZ = getLastZOfEnemy() + (_currentNewGameBallance.distanceBetweenRow / 2f);
        string s1 = " ";
        for (int i = 0; i < listRandom.Count; i++)
        {
            GameObject g = Instantiate(_instaneEnemy[1], transform);
            Enemy e = g.GetComponent<Enemy>();
            e.enemyType = EnemyType.Dynamic;
            e._speedChase = _currentNewGameBallance.speedChase;
            e.currentIndex = listRandom[i];
            e.currentRow = -1;
            _enemies.Add(e);

            int index = listRandom[i];
            MeshCollider m = _postionNewEnemy[index].GetComponent<MeshCollider>();
            s1 += index + " ";
            float extra = 0;
            float randomX = UnityEngine.Random.Range(m.bounds.min.x + extra, m.bounds.max.x - extra);
            float randomZ = lastZ + UnityEngine.Random.Range(extra, m.bounds.size.z - extra);
            float y = _totalEnemy % 2 == 0 ? 0.65f : 0.65f;
            e.transform.position = new Vector3(
                randomX,
                y,
                randomZ);

            // Here a Rigidbody is added once there are two enemies, not three.
            if (listRandom.Count >= 2 && i % 2 == 0)
            {
                var r = e.gameObject.AddComponent<Rigidbody>();
                r.useGravity = false;
            }
        }
    }

    /// <summary>
    /// Adds one START_MODE enemy, choosing tables from the predicted score the same way
    /// spawnNewEnemy does.
    /// </summary>
    void spawnEnemyCall()
    {
        // The gap comes from the table selected on the previous call and is never less than the
        // first table's minDistance.
        _randomEnemyDistance = UnityEngine.Random.Range(_currentGameBallance.minDistance, _currentGameBallance.maxDistance);
        float distance = getLastZOfEnemy() + Mathf.Max(_randomEnemyDistance, _ballanceGame[0].minDistance); // khoang cach system _totalEnemy gan nhat voi enemy vua new ra
        float timeToCreateEnemy = Mathf.Abs(distance / _speedMoveVertical);
        float realScore = (timeToCreateEnemy * scorePerSecond) + GameManager.Instance.getScore();
        int s = (int)realScore;
        float lastScore = 0;
        foreach (var item in _ballanceGame)
        {
            if (s >= lastScore && s < item.scoreMock)
            {
                _currentGameBallance = item;
                break;
            }
            lastScore = item.scoreMock;
        }

        var current = _currentCoinBallance;
        lastScore = 0;
        foreach (var item in _ballanceCoins)
        {
            if (s >= lastScore && s < item.scoreMock)
            {
                _currentCoinBallance = item;
                break;
            }
            lastScore = item.scoreMock;
        }

        if (!compareCoinBallance(current, _currentCoinBallance))
        {
            LastZCoin = distance;
            spawnCoin();
        }

        var currentBg = _currentBgBallance;
        lastScore = 0;
        float iscore = GameManager.Instance.getScore(); // lay score cua player
        foreach (var item in _ballanceBg)
        {
            if (iscore >= lastScore && iscore < item.scoreMock)
            {
                _currentBgBallance = item;
                break;
            }
            else
            {
                currentBg = item;
            }
        }

        if (!compareBgBallance(currentBg, _currentBgBallance))
            if (!_currentBgBallance._isAppear)
            {
                changeBackground();
                for (int i = 0; i < _ballanceBg.Count; i++)
                {
                    if (_ballanceBg[i].scoreMock == _currentBgBallance.scoreMock)
                    {
                        var w = _ballanceBg[i];
                        w._isAppear = true;
                        _ballanceBg[i] = w;
                    }
                }
            }

        // These percents use a 0 to 100 scale, unlike the fractions in the RANK_MODE tables.
        float sumValue = 0;
        foreach (var item in _currentGameBallance.staticEnemy)
        {
            sumValue += item.percent;
        }

        foreach (var item in _currentGameBallance.dynamicEnemy)
        {
            sumValue += item.percent;
        }

        // A table with no enemy weights is skipped. The start Z and coin Z move to where the score
        // passes its threshold: scoreMock 199, 10 points per second and speed -5 give Z 100. The
        // recursive call then predicts a later table, and the start Z is restored afterwards.
        if (sumValue <= 0)
        {
            float timeMock = (_currentGameBallance.scoreMock + 1) / scorePerSecond;
            float newZStartPos = Mathf.Abs(timeMock * _speedMoveVertical);
            float startZ = _startZPostion;
            _startZPostion = newZStartPos;
            LastZCoin = newZStartPos;
            spawnEnemyCall();
            _startZPostion = startZ;
            return;
        }

        List<EnemyType> types = new List<EnemyType>();
        // The body runs once, so types holds a single entry.
        for (int i = 1; i < 2; i++)
        {
            EnemyType type = EnemyType.Dynamic;
            // One roll is checked against running totals, first over the static entries and then
            // over the dynamic ones, skipping zero weights. For static 30 and dynamic 50, 20, a
            // roll of 60 picks dynamic entry 0. Setting maxSc to 100 marks a static hit so the
            // dynamic scan is skipped.
            int rand = UnityEngine.Random.Range(0, 100);
            float maxSc = 0;
            for (int j = 0; j < _currentGameBallance.staticEnemy.Count; j++)
            {
                float per = _currentGameBallance.staticEnemy[j].percent;
                if (per == 0)
                    continue;
                if (rand < maxSc + per)
                {
                    type = EnemyType.Static;
                    staticIndex = j;
                    maxSc = 100;
                    break;
                }
                maxSc += per;
            }

            if (maxSc != 100)
            {
                for (int j = 0; j < _currentGameBallance.dynamicEnemy.Count; j++)
                {
                    float per = _currentGameBallance.dynamicEnemy[j].percent;
                    if (per == 0)
                        continue;
                    if (rand < maxSc + per)
                    {
                        type = EnemyType.Dynamic;
                        dynamicIndex = j;
                        break;
                    }
                    maxSc += per;
                }
            }

            // With no hit, the type stays Dynamic and dynamicIndex keeps its previous value.
            types.Add(type);
        }

        spawnEnemy(types);
    }

    void spawnEnemy(List<EnemyType> types)
    {
        // The gap is the one drawn in spawnEnemyCall; None entries are skipped.
        float z = getLastZOfEnemy() + _randomEnemyDistance;
        foreach (var t in types)
        {
            float scale = 1;
            if (t != EnemyType.None)
            {
                GameObject go = _instaneEnemy[1];

                float speedChase = 0;
                float startY = 0.65f;
                float min = -2.5f;
                float max = 2f;
                // Static enemies use prefab 0 and are scaled by Size, with the X range changing by
                // size band; for example, a size of 1 gives -2.7 to 1.65.
                if (t == EnemyType.Static)
                {
                    var enemy = _currentGameBallance.staticEnemy[staticIndex];
                    scale = enemy.Size;
                    if (scale <= 0.5f)
                    {
                        min = -2.8f;

                        max = 2.2f;
                    }
                    else if (scale <= 0.8f)
                    {
                        min = -2.8f;
                        max = 2f;
                    }
                    else
                    {
                        min = -2.7f;
                        max = 1.65f;

                    }

                    startY = 0.45f;
                    go = _instaneEnemy[0];
                }
                else
                {
                    // Dynamic prefabs cycle through indexes 1 to 4 by dynamicIndex, so entry 5
                    // uses prefab 2.
                    go = _instaneEnemy[1 + (dynamicIndex % 4)];
                }
                GameObject g = Instantiate(go, transform);
                Enemy e = g.GetComponent<Enemy>();
                e.enemyType = t;
                // The scale multiplies the prefab's own scale; dynamic enemies keep a scale of 1.
                e.transform.localScale = e.transform.localScale * scale;

                if (t == EnemyType.Dynamic)
                {
                    var enemy = _currentGameBallance.dynamicEnemy[dynamicIndex];
                    e._speedVertical = enemy.speedVertical;
                    e._distanceMove = enemy.distanceMove;
                    e._speedMoveZigZag = enemy.speedZigZag;
                    e._speedChase = enemy.speedChase;
                    e._heightZigZag = enemy.heightZigZag;

                    // The chase speed is also copied to a FollowScript when the prefab has one.
                    FollowScript follow = g.GetComponent<FollowScript>();
                    if (follow)
                    {
                        speedChase = enemy.speedChase;
                        follow.speedChase = speedChase;
                    }
                }
                _enemies.Add(e);
                _totalEnemy++;

                float randomX = UnityEngine.Random.Range(min, max);

                e.transform.position = new Vector3(
                randomX,
               startY,
                z);
            }
        }
    }

    /// <summary>
    /// Returns the furthest enemy Z, or _startZPostion when that is further.
    /// </summary>
    float getLastZOfEnemy()
    {
        // f starts at 0, so enemies behind Z 0 are ignored and the result is never below 0.
        float f = 0;
        foreach (var item in _enemies)
        {
            if (item.transform.position.z >= f)
            {
                f = item.transform.position.z;
            }
        }

        if (f > _startZPostion)
            return f;
        else
            return _startZPostion;
    }
    #endregion

    #region Coin

    /// <summary>
    /// Lays out one batch from the current coin table, spreading numberOfCoin coins over the
    /// distance scrolled in scoreMock / scorePerSecond seconds.
    /// </summary>
    void spawnCoin()
    {
        float time = _currentCoinBallance.scoreMock / scorePerSecond;
        // Each coin lands between 1 and distance units past the previous one, chaining from
        // LastZCoin. For scoreMock 100, 10 points per second, speed -5 and 5 coins, each step is
        // under 10. Max(1, …) stops a zero coin count from dividing by zero.
        float distance = Mathf.Abs(time * _speedMoveVertical / (Mathf.Max(1, _currentCoinBallance.numberOfCoin)));
        float y = 1.025f;
        for (int i = 0; i < _currentCoinBallance.numberOfCoin; i++)
        {
            float x = UnityEngine.Random.Range(-2.5f, 2.5f);
            float d = UnityEngine.Random.Range(1, distance);
            float z = LastZCoin + d;

            GameObject g = Instantiate(_coin, transform);
            CoinScript c = g.GetComponent<CoinScript>();
            // Coins are placed by local position, while enemies are placed by world position.
            c.transform.localPosition = new Vector3(x, y, z);
            _coins.Add(c);
            LastZCoin = z;
        }

        // After the batch, LastZCoin is reset to 5 plus the full span rather than to the last
        // coin's Z.
        LastZCoin = 5f + Mathf.Abs(time * _speedMoveVertical);
    }

    void checkRemoveCoin()
    {
        // Like checkEnemy, this removes at most one coin 9 or more units behind the player per
        // pass, breaking before the enumerator moves on. When the last coin goes, a new batch
        // starts at Z 10.
        foreach (var item in _coins)
        {
            float distance = _player.transform.position.z - item.transform.position.z;
            if (distance >= 9)
            {
                _coins.Remove(item);

                Destroy(item.gameObject);
                Destroy(item);
                if (_coins.Count <= 0)
                {
                    LastZCoin = 10;
                    spawnCoin();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns the furthest coin Z, or a point 10 ahead of the player when no coin lies above Z 0.
    /// </summary>
    float getLastZOfCoin()
    {
        float f = 0;
        foreach (var item in _coins)
        {
            if (item.transform.position.z >= f)
            {
                f = item.transform.position.z;
            }
        }

        if (f > 0)
            return f;
        else
            return _player.transform.position.z + 10;
    }

    /// <summary>
    /// Counts one collected coin, notifies listeners, stores the new total through Constant and
    /// destroys the coin object.
    /// </summary>
    public void removeCoin(CoinScript coin)
    {
        _totalCoin++;
        onChangeCoin(_totalCoin);

        Constant.setTotalCoin(_totalCoin);
        _coins.Remove(coin);
        Destroy(coin.gameObject);
    }

    #endregion

    void checkPosPlatform()
    {
        foreach (Platform obj in _listPlatform) //neu Platform nao nam  phia sau thi cho no run len
        {
            float distance = _player.transform.position.z - obj.transform.position.z;
            // A platform more than 30 units behind the player moves to 11.33 past the furthest
            // platform at height -0.1, so the same platforms keep coming back ahead.
            if (distance > 30)
            {
                float newY = obj.transform.position.y;
                newY = -0.1f;
                obj.transform.position = new Vector3(obj.transform.position.x, newY, getMaxPosZofList() + 11.33f);
            }
        }
    }

    float getMaxPosZofList()
    {
        // Starts at 0, so the result is never below 0.
        float maxPosZ = 0;
        foreach (Platform obj in _listPlatform)
        {
            if (obj.transform.position.z >= maxPosZ)
            {
                maxPosZ = obj.transform.position.z;
            }
        }
        return maxPosZ;
    }

    /// <summary>
    /// Cross-fades over two seconds: the selected background is enabled and faded in, and every
    /// other one is faded out and disabled when its fade ends. Each callback captures its own copy,
    /// a.
    /// </summary>
    void changeBackground()
    {
        foreach (var item in _ballanceBg)
        {
            if (compareBgBallance(item, _currentBgBallance))
            {
                item._bg.gameObject.SetActive(true);
                item._bg.DOFade(1, 2f);
            }
            else
            {
                var a = item;
                item._bg.DOFade(0, 2f).OnComplete(() => { a._bg.gameObject.SetActive(false); });
            }
        }
    }
}
