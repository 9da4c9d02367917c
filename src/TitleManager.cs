    /*
     * Runs the title scene's scrolling backdrop. Start picks the display character, spawns ten ice
     * blocks beyond the player in Z and slides the character forward 10 units over 1.5 seconds.
     * Only after that does Update move every Platform and ice block along Z at _speedMoveVertical,
     * while the character stays in place. Every _timeCheck seconds, check moves platforms more
     * than 30 units below _player in Z past the farthest one and replaces at most one block more
     * than 9 below. Three background images cross-fade on a 30-second cycle.
     */
    using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;
using UnityEngine.U2D;
public class TitleManager : SingletonMonoBehaviour<TitleManager>
{

    public float _speedMoveVertical;
    [Range(0, 1)]
    public float _timeCheck;
    float _countTime;
    bool _shouldRunUpdate;

    public GameObject _currentPlayer;
    public Transform _player;

    public GameObject _iceBlockPrefab;
    public GameObject _shadowPrefab;

    public List<Image> _imageBg;
    public PlayerShadowScript _mainShadow;

    public Image _titleJP;
    public Image _titleEn;
    public GameObject _buttonAndroid;
    public GameObject _buttonIOS;


    /// <summary>
    /// Each flag lets its phase's fade start only once; the first starts false, so the opening 10
    /// seconds keep the backgrounds as set in the scene.
    /// </summary>
    bool[] _shouldChange = new bool[] { false, true, true };
    float _counTimeChangeBg;
    List<Platform> _platforms;
    List<TitleMoveComponent> _enemies;

    // Use this for initialization
    void Start()
    {
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene(SceneName.TITLE, false);

        _titleEn.gameObject.SetActive(false);
        _titleJP.gameObject.SetActive(false);


        if (Application.systemLanguage == SystemLanguage.Japanese) {
            _titleJP.gameObject.SetActive(true);
        } else {
            _titleEn.gameObject.SetActive(true);
        }

        _buttonAndroid.SetActive (false);
        _buttonIOS.SetActive (false);

        Debug.Log ("Tittle android");

        // Both store buttons are hidden first, and then only the Android one is shown.
        _buttonAndroid.SetActive (true);

        _shouldRunUpdate = false;
        _countTime = 0;
        _counTimeChangeBg = 0;

        _platforms = new List<Platform>();

        Platform[] ps = FindObjectsOfType<Platform>();

        for(int i = 0; i < ps.Length; ++i)
        {
            _platforms.Add(ps[i]);
        }

        _enemies = new List<TitleMoveComponent>();

        // Ten blocks, each landing 3 to 8 units beyond the farthest one so far, since the integer
        // Random.Range excludes its upper bound.
        for(int i=0;i<=9;++i)
        {
            spawnEnemy();
        }

        int character = Constant.getCurrentCharacter();

        // Any character but 1 is built from its prefab as a display model. Its Rigidbody and
        // PlayerController are removed, its BallScript gets _ignoreGameManager, and it takes the
        // scene player's position. The scene player is hidden but still serves as the distance
        // reference.
        if (character != 1)
        {
            string prefabPath = "GenericGamePlay/Prefabs/Player_" + character;
            print(prefabPath);
            GameObject newPlayer = Instantiate(Resources.Load<GameObject>(prefabPath), transform);
            Destroy(newPlayer.GetComponent<Rigidbody>());
            PlayerController pl = newPlayer.GetComponent<PlayerController>();
            if (pl != null)
            {
                pl.enabled = false;
                DestroyImmediate(pl);
            }

            BallScript bs = newPlayer.GetComponentInChildren<BallScript>();
            bs._ignoreGameManager = true;

            newPlayer.transform.position = _player.transform.position;
    
            _player.gameObject.SetActive(false);
            newPlayer.SetActive(true);

            if (character >= 6 && character <= 8)
            {
                Animator an = newPlayer.GetComponent<Animator>();
                if (an)
                {
                    an.Play("walk");
                }
            }

            _currentPlayer = newPlayer;
        }
        else
        {
            _currentPlayer = _player.gameObject;
        }

        float offset = -10f;

        // Shadow and character move 10 back in local Z, then the character tweens back, so local Z
        // 2 becomes -8 and returns to 2. Scrolling starts only when the tween completes.
        _mainShadow.transform.AddLoacalPositionZ(offset);
        _mainShadow._target = _currentPlayer.transform;

        _currentPlayer.transform.AddLoacalPositionZ(offset);    
        _currentPlayer.transform.DOLocalMoveZ(_currentPlayer.transform.localPosition.z - offset, 1.5f)
            .OnComplete(()=> {
                _shouldRunUpdate = true;
                });

    }

    void spawnEnemy()
    {
        float y = 0.75f;
        float x = 0;
        float minXLineLeft = -2.3f;
        float maxXLineLeft = -0.95f;
        float minXLineRight = 0.5f;
        float maxXLineRight = 2.2f;

        float[] widthList = { 0.5f, 0.8f, 1.2f };
        int i = Random.Range(0, 3);
        float iceWith = widthList[i];

        // A coin flip picks the side: x ends up between -2.5 and -0.7 on the left or between 0.7
        // and 2.4 on the right, at height 0.75.
        if (Random.Range(0, 100) < 50)
        {
            if (iceWith == 0.8f)
            {
                minXLineLeft = -2.75f;
                maxXLineLeft = -1.4f;
            }
            else if (iceWith == 1.2f)
            {
                minXLineLeft = -2.75f;
                maxXLineLeft = -1.8f;
            }
            minXLineLeft = -2.5f;
            maxXLineLeft = -0.7f;
            x = Random.Range(minXLineLeft, maxXLineLeft);
        }
        else
        {
            if (iceWith == 0.8f)
            {
                minXLineRight = 0.5f;
                maxXLineRight = 1.99f;
            }
            else if (iceWith == 1.2f)
            {
                minXLineRight = 0.66f;
                maxXLineRight = 1.55f;
            }
            minXLineRight = 0.7f;
            maxXLineRight = 2.4f;
            x = Random.Range(minXLineRight, maxXLineRight);
        }

        GameObject t = Instantiate(_iceBlockPrefab, transform);

        t.transform.position = new Vector3(x,y, getLastZOfEnemy() + Random.Range(3, 9));

        TitleMoveComponent m = t.GetComponent<TitleMoveComponent>();
        // Each block's TitleFollow turns it toward the scene's player.
        t.GetComponent<TitleFollow>()._target = _player.transform;

        _enemies.Add(m);
    }

    /// <summary>
    /// The highest block Z is used only when positive. With no blocks, or none above zero, the
    /// result is the player's Z plus 10, so the first block lands 13 to 18 past the player.
    /// </summary>
    float getLastZOfEnemy()
    {
        float v = 0;
        foreach(TitleMoveComponent t in _enemies)
        {
            if (t.transform.position.z >= v)
            {
                v = t.transform.position.z;
            }
        }

        if (v > 0)
        {
            return v;
        }

        return _player.position.z + 10;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_shouldRunUpdate)
        {
            return;
        }

        foreach(Platform p in _platforms)
        {
            p.transform.AddPositionZ(_speedMoveVertical * Time.deltaTime);
        }

        foreach(TitleMoveComponent m in _enemies)
        {
            m.transform.AddPositionZ(_speedMoveVertical * Time.deltaTime);
        }

        // The counter is reset rather than reduced, so check runs at most once per frame.
        _countTime += Time.deltaTime;

        if (_countTime > _timeCheck)
        {
            _countTime = 0;
            check();
        }

        float t = 2;
        _counTimeChangeBg += Time.deltaTime;
        // Phases: up to 10 s, image 0 fades in and image 2 out; up to 20 s, 1 replaces 0; up to 30
        // s, 2 replaces 1. Past 30 the counter restarts, so image 0 fades back in over 2 seconds.
        if (_counTimeChangeBg <= 10)
        {
            if (_shouldChange[0])
            {
                _shouldChange[0] = false;
                _shouldChange[1] = true;
                _shouldChange[2] = true;
                _imageBg[0].DOFade(1, t);
                _imageBg[2].DOFade(0, t);
            }
        }
        else if (_counTimeChangeBg <= 20)
        {
            if (_shouldChange[1])
            {
                _shouldChange[0] = true;
                _shouldChange[1] = false;
                _shouldChange[2] = true;
                _imageBg[0].DOFade(0, t);
                _imageBg[1].DOFade(1, t);
            }
        }
        else if (_counTimeChangeBg <= 30)
        {
            if (_shouldChange[2])
            {
                _shouldChange[0] = true;
                _shouldChange[1] = true;
                _shouldChange[2] = false;
                _imageBg[1].DOFade(0, t);
                _imageBg[2].DOFade(1, t);
            }
        }
        else if (_counTimeChangeBg <= 40)
        {
            _counTimeChangeBg = 0;
        }

    }

    void check()
    {
       

        foreach (Platform platform in _platforms)
        {
            float d = _player.position.z - platform.transform.position.z;
            if (d > 30)
            {
                // Recycled platforms go 11.33 past the highest platform Z, counted from 0 by
                // getMaxPosZofList.
                platform.transform.position = new Vector3(platform.transform.position.x, platform.transform.position.y, getMaxPosZofList() + 11.33f);
            }
        }

        foreach (TitleMoveComponent m in _enemies)
        {
            float d = _player.position.z - m.transform.position.z;
            // The return right after removing from _enemies keeps the foreach from continuing over
            // the changed list, so at most one block is replaced per check.
            if (d > 9)
            {
                _enemies.Remove(m);
                Destroy(m.gameObject);
                Destroy(m);

                // The replacement is placed relative to the remaining blocks' farthest Z.
                spawnEnemy();
                return;
            }
        }
    }

    float getMaxPosZofList()
    {
        // Starting at 0 means the result is 0 when every platform is below Z 0.
        float v = 0;
        foreach(Platform p in _platforms)
        {
            if(p.transform.position.z >= v)
            {
                v = p.transform.position.z;
            }
        }
        return v;
    }
}
