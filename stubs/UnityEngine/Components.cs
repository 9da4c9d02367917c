// Stand-in for the Unity engine: camera, animator, audio, renderer and the asset types. Nothing is
// drawn or animated; what plays is written to the console.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        float m_OrthographicSize = 5;
        [SerializeField]
        Rect m_Rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Stop()
        {
            speed = 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;
        public bool playOnAwake = true;
        public bool loop;
        public bool mute;
        public float volume = 1;
        public float pitch = 1;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool isPlaying { get; private set; }

        void Awake()
        {
            isPlaying = playOnAwake && m_Clip != null;
        }

        void Start()
        {
            if (isPlaying)
            {
                Sound(m_Clip);
            }
        }

        void Sound(AudioClip c, string what = "")
        {
            if (c != null && !mute)
            {
                Engine.Sounds.Add(c.name + what);
                Debug.Log("♪ " + c.name + what);
            }
        }

        public void Play()
        {
            isPlaying = m_Clip != null;
            Sound(m_Clip);
        }

        public void PlayOneShot(AudioClip c, float volumeScale = 1)
        {
            Sound(c);
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Sound(m_Clip, " paused");
            }
        }

        public void UnPause()
        {
            if (!isPlaying && m_Clip != null)
            {
                isPlaying = true;
                Sound(m_Clip, " resumed");
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
