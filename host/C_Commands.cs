// The player's commands: tap, drag, wait, state, show (see the README).
using System;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Команды игрока.
/// </summary>
public static class C_Commands
{
    /// <summary>
    /// Выполняет одну команду.
    /// </summary>
    public static void f_Run(string line)
    {
        // Everything from the first '#' on is dropped as a remark, then the rest is split on
        // spaces with empty pieces removed; "tap 1 2  # go" gives the words tap, 1 and 2.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line or a remark-only line leaves no words and is ignored without output.
        if (words.Length == 0)
        {
            return;
        }
        // Each argument is parsed with the invariant culture, so "1.5" reads the same on any
        // locale; a word that is not a number becomes NaN, keeping one entry per argument so the
        // guards below can reject bad input by NaN checks.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words[0])
        {
            // Adding the two values gives NaN if either is NaN, so one check covers both; a tap is
            // a drag of zero steps, pressing and releasing at the same world point.
            case "tap" when numbers.Length == 2 && !float.IsNaN(numbers[0] + numbers[1]):
                drag(new Vector3(numbers[0], numbers[1]), new Vector3(numbers[0], numbers[1]), 0);
                break;
            // Reached when the single argument did not match the two-number form, so "tap Hook"
            // and even "tap 5" are looked up as object names.
            case "tap" when words.Length == 2:
                // Passing true keeps the lookup from falling back to inactive objects, which
                // cannot be tapped.
                GameObject target = find(words[1], true);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[1]);
                }
                else
                {
                    drag(target.transform.position, target.transform.position, 0);
                }
                break;
            case "drag" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
                drag(new Vector3(numbers[0], numbers[1]), new Vector3(numbers[2], numbers[3]), 10);
                break;
            // Seconds become whole frames: if Time.frameLength were 0.02, "wait 1" would run 50
            // frames; a negative or non-numeric value fails the guard, since NaN >= 0 is false,
            // and is reported as unknown.
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                frames((int)Math.Round(numbers[0] / Time.frameLength));
                break;
            case "state":
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "screen={0} player={1} level={2}/{3} fish={4}/{5} time={6:0.0}/{7} rod={8} bear={9} paused={10} save={11}",
                    GameState.uiState, GameState.playerState, GameState.currentLevel, GameState.maxLevel, GameState.fishesCurrent,
                    GameState.fishesMax, GameState.gameTime, GameState.maxGameTime, FRod.rodState, Bear.bearState, GameState.isPaused,
                    PlayerPrefs.GetString("gameData")));
                break;
            case "show" when words.Length == 2:
                show(words[1]);
                break;
            // A known command with the wrong arguments also ends up here, and the echo includes
            // any remark.
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Нажатие в первой мировой точке, перемещение за шаги кадров, отпускание во второй.
    /// </summary>
    private static void drag(Vector3 from, Vector3 to, int steps)
    {
        // Only the start point is checked against the screen; the end point of a drag may lie off
        // screen.
        Vector3 a = Camera.main.WorldToScreenPoint(from), b = Camera.main.WorldToScreenPoint(to);
        if (a.x < 0 || a.x > Screen.width || a.y < 0 || a.y > Screen.height)
        {
            Console.WriteLine("off screen");
            return;
        }
        // The press and the release each get a frame of their own, before and after any movement.
        Input.f_Set(a, true);
        Engine.f_Frame();
        // With 10 steps, step i puts the pointer i/10 of the way, reaching b exactly at i = 10;
        // with 0 steps the loop does not run, so the division never sees zero.
        for (int i = 1; i <= steps; i++)
        {
            Input.f_Set(Vector3.Lerp(a, b, (float)i / steps), true);
            Engine.f_Frame();
        }
        Input.f_Set(b, false);
        Engine.f_Frame();
    }

    private static void frames(int count)
    {
        // A wait stops early once the application is quitting.
        for (int i = 0; i < count && !Application.quitting; i++)
        {
            Engine.f_Frame();
        }
    }

    /// <summary>
    /// Объект сцены по имени: сначала активный, иначе любой, если можно.
    /// </summary>
    private static GameObject find(string name, bool activeOnly)
    {
        // The inactive search runs only when the first lookup returns null and activeOnly is
        // false, taking the first object whose name matches exactly.
        return GameObject.Find(name) ?? (activeOnly ? null : Engine.f_All().FirstOrDefault(g => g.name == name));
    }

    /// <summary>
    /// Строка о состоянии объекта.
    /// </summary>
    private static void show(string name)
    {
        GameObject go = find(name, false);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Transform t = go.transform;
        string text = name + " active=" + go.activeInHierarchy + " pos=" + vector(t.position) + " scale=" + vector(t.localScale);
        string rotation = vector(t.rotation.eulerAngles);
        // After rounding to two places, a rotation that prints as all zeros is left out of the
        // line.
        if (rotation != vector(new Vector3(0, 0, 0)))
        {
            text += " rot=" + rotation;
        }
        // Each extra field appears only when its component is present; an object with both an
        // AudioSource and an AudioListener gets two volume fields.
        if (go.GetComponent<SkeletonAnimation>() is SkeletonAnimation sk)
        {
            text += " anim=" + sk.AnimationName;
        }
        if (go.GetComponent<AudioSource>() is AudioSource source)
        {
            text += " volume=" + number(source.volume) + " playing=" + source.isPlaying;
        }
        if (go.GetComponent<AudioListener>() != null)
        {
            text += " volume=" + number(AudioListener.volume);
        }
        Console.WriteLine(text);
    }

    private static string vector(Vector3 v) => "(" + number(v.x) + ", " + number(v.y) + ", " + number(v.z) + ")";

    /// <summary>
    /// Adding 0f turns a negative zero into positive zero, so -0.001 rounds and prints as "0.00",
    /// not "-0.00".
    /// </summary>
    private static string number(float f) => ((float)Math.Round(f, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture);
}
