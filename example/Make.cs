// The start's scene building (Unity's part): small helpers that make objects as a scene file would.
using UnityEngine;
using UnityEngine.UI;

internal static class Make
{
    public static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Camera MainCamera(Vector3 position, Vector3 eulerAngles, float orthographicSize = 5f)
    {
        var go = Obj("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = position;
        go.transform.eulerAngles = eulerAngles;
        var camera = go.AddComponent<Camera>();
        camera.orthographicSize = orthographicSize;
        go.AddComponent<AudioListener>();
        return camera;
    }

    public static GameObject Canvas(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<Canvas>();
        return go;
    }

    public static Image Image(string name, GameObject parent, float alpha = 1f)
    {
        var go = Obj(name, parent);
        var image = go.AddComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Sprites/" + name);
        if (alpha < 1f)
        {
            image.color = new Color(1f, 1f, 1f, alpha);
        }
        return image;
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var go = Obj(name, parent);
        var label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A uGUI button: Image and Button first, then its assistant, whose Awake listens to the Button.
    public static T Button<T>(string name, GameObject parent) where T : Component
    {
        var image = Image(name, parent);
        image.gameObject.AddComponent<Button>();
        return image.gameObject.AddComponent<T>();
    }

    public static Button PlainButton(string name, GameObject parent)
    {
        var image = Image(name, parent);
        return image.gameObject.AddComponent<Button>();
    }

    // The managers that every scene holds; the BGM one only where a BGM plays.
    public static void Managers(string bgm = null)
    {
        Obj("SceneNavigator").AddComponent<SceneNavigator>();
        Obj("SEManager").AddComponent<SEManager>();
        if (bgm != null)
        {
            // The manager first, so that its Awake mutes the source before the source plays on awake.
            var go = Obj("BGMManager");
            go.AddComponent<BGMManager>();
            var source = go.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(bgm);
            source.playOnAwake = true;
        }
    }

    public static Mesh BoundsMesh(Vector3 center, Vector3 size)
    {
        return new Mesh { bounds = new Bounds(center, size) };
    }
}
