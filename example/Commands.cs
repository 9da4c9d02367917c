// The start's scene building (Unity's part): a player's typed actions turned into frames and input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one typed line into input for the running scene, or into a printout of it. Run splits the
/// line on whitespace and picks an action by its first word. A word count or number that does not
/// fit drops to a single line that echoes the input and shows Usage. Tap and Swipe post touches at
/// the screen centre through Engine, with a frame after each touch phase. Show lists the active
/// scene and then each live, active object from Engine.Objects, using Describe, which formats its
/// numbers through Vector and Number.
/// </summary>
public static class Commands
{
    public const string Usage = "actions: wait S | tap [NAME] | space | swipe DX | show";
    const int SwipeSteps = 8;

    public static void Run(string line, TextWriter output)
    {
        // A null line becomes empty. Splitting with null separators splits on any whitespace, and
        // RemoveEmptyEntries drops the empty pieces from runs of spaces, so "  swipe   120 " gives
        // ["swipe", "120"].
        var words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # are skipped without any output.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        float value;
        // Only the action word is lower-cased, so "TAP" works, but object names keep their case.
        switch (words[0].ToLowerInvariant())
        {
            case "wait":
                // This needs exactly one number, and it must not be negative, so "wait -1" and
                // "wait 1 2" both end at the usage line.
                if (words.Length == 2 && TryNumber(words[1], out value) && value >= 0f)
                {
                    Engine.Play(value);
                    return;
                }
                break;
            case "tap":
                // The words after "tap" are joined with single spaces so that names with spaces
                // can be given; runs of spaces inside the name shrink to one.
                Tap(words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null, output);
                return;
            case "space":
                if (words.Length == 1)
                {
                    Engine.Key(KeyCode.Space);
                    Engine.Frame();
                    return;
                }
                break;
            case "swipe":
                // A negative DX is accepted here and moves the touch towards smaller x.
                if (words.Length == 2 && TryNumber(words[1], out value))
                {
                    Swipe(value);
                    return;
                }
                break;
            case "show":
                if (words.Length == 1)
                {
                    Show(output);
                    return;
                }
                break;
        }
        // The unknown-word case reaches this line by leaving the switch, and each bad-argument
        // case reaches it through break. The line is not null here, because an empty word list
        // returned earlier.
        output.WriteLine("? " + line.Trim() + " -- " + Usage);
    }

    static bool TryNumber(string text, out float value)
    {
        // Invariant culture makes "0.5" parse the same under any system locale, and
        // NumberStyles.Float also accepts a sign and an exponent.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // A finger on NAME: pointer down and click reach it (as Unity's event system would), and the touch is seen by Input.
    public static void Tap(string name, TextWriter output)
    {
        // With no name, only the screen-centre touch is sent and no object gets the pointer
        // events.
        if (name != null)
        {
            var target = GameObject.Find(name);
            if (target == null)
            {
                output.WriteLine("no active object named " + name);
                return;
            }
            Engine.PointerDown(target);
            Engine.Click(target);
        }
        // Began and Ended each get their own frame, so Input shows the touch in two separate
        // frames.
        Engine.Touch(Engine.ScreenCenter, TouchPhase.Began);
        Engine.Frame();
        Engine.Touch(Engine.ScreenCenter, TouchPhase.Ended);
        Engine.Frame();
    }

    public static void Swipe(float dx)
    {
        var start = Engine.ScreenCenter;
        Engine.Touch(start, TouchPhase.Began);
        Engine.Frame();
        // The path is cut into SwipeSteps + 1 equal parts. With dx 90 the Moved points lie at 10,
        // 20, … 80, and Ended lands at 90. That makes ten frames in all.
        for (int i = 1; i <= SwipeSteps; i++)
        {
            Engine.Touch(start + new Vector2(dx * i / (SwipeSteps + 1), 0f), TouchPhase.Moved);
            Engine.Frame();
        }
        Engine.Touch(start + new Vector2(dx, 0f), TouchPhase.Ended);
        Engine.Frame();
    }

    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var go in Engine.Objects)
        {
            // Destroyed entries compare equal to null through Unity's overloaded ==, and they are
            // skipped along with objects that are inactive in the hierarchy.
            if (go == null || !go.activeInHierarchy)
            {
                continue;
            }
            output.WriteLine(Describe(go));
        }
    }

    static string Describe(GameObject go)
    {
        var text = new StringBuilder();
        // Each ancestor adds two spaces of indent on top of the base two, so a grandchild line
        // starts with six spaces.
        for (var parent = go.transform.parent; parent != null; parent = parent.parent)
        {
            text.Append("  ");
        }
        text.Append("  ").Append(go.name).Append(" (")
            .Append(Vector(go.transform.position)).Append(')');
        var angles = go.transform.eulerAngles;
        // DeltaAngle maps each angle into -180..180, so an Euler angle of 350 prints as -10.
        angles = new Vector3(Mathf.DeltaAngle(0, angles.x), Mathf.DeltaAngle(0, angles.y), Mathf.DeltaAngle(0, angles.z));
        // The formatted string is compared instead of the raw vector, so angles that round to zero
        // are not printed.
        if (Vector(angles) != "0, 0, 0")
        {
            text.Append(" rot (").Append(Vector(angles)).Append(')');
        }
        var scale = go.transform.localScale;
        if (scale != Vector3.one)
        {
            // A uniform scale prints once: (2, 2, 2) gives "scale 2", while (1, 2, 1) gives "scale
            // (1, 2, 1)".
            text.Append(" scale ").Append(scale.x == scale.y && scale.y == scale.z
                ? scale.x.ToString("0.###", CultureInfo.InvariantCulture) : "(" + Vector(scale) + ")");
        }
        var animator = go.GetComponent<Animator>();
        if (animator != null && animator.state != null)
        {
            text.Append(" anim ").Append(animator.state);
        }

        var label = go.GetComponent<Text>();
        if (label != null)
        {
            text.Append(" \"").Append(label.text).Append('"');
        }
        var ngui = go.GetComponent<UILabel>();
        if (ngui != null)
        {
            text.Append(" \"").Append(ngui.text).Append('"');
        }
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            text.Append(" [not interactable]");
        }
        var image = go.GetComponent<Image>();
        if (image != null)
        {
            var renderer = go.GetComponent<CanvasRenderer>();
            // The shown alpha is the Image colour alpha times the CanvasRenderer alpha; for
            // example, 0.8 × 0.5 prints "alpha 0.4". A disabled Image prints "[hidden]" instead,
            // and an alpha of 0.995 or above is treated as opaque.
            float alpha = image.color.a * (renderer != null ? renderer.GetAlpha() : 1f);
            if (!image.enabled)
            {
                text.Append(" [hidden]");
            }
            else if (alpha < 0.995f)
            {
                text.Append(" alpha ").Append(Number(alpha));
            }
        }
        return text.ToString();
    }

    static string Vector(Vector3 v)
    {
        return Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z);
    }

    static string Number(float value)
    {
        // Values within ±0.005 are forced to 0 so that "-0" is never printed. The format then
        // keeps at most two decimals: 1.234 prints as "1.23" and 2 prints as "2".
        if (value > -0.005f && value < 0.005f)
        {
            value = 0f;
        }
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
