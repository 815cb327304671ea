// The host: plays Unity's part for the game's scripts. It registers the scenes and levels, loads
// Main, runs its first frame, then reads commands from standard input, one a line, until the input
// ends or `quit`.
// Every command that acts is followed by one frame (0.02 s), so that what it starts is seen.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Returns 0 both when input ends and after quit. An exception thrown by a command, such as a
    /// word that does not parse or a missing word, is not caught here and propagates out of Main.
    /// </summary>
    public static int Main(string[] args)
    {
        Game.Register();
        Host.LoadScene("Main");
        Host.Frame();
        string line;
        // ReadLine gives null at the end of input, which ends the loop the same way a quit command
        // does.
        while ((line = Console.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                break;
            }
        }
        return 0;
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Execute(string line)
    {
        // Only spaces separate words, and runs of them count as one, so "  click   Btn " gives
        // ["click", "Btn"]. A tab is not a separator, so tab-separated words stay joined.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines beginning with # get no echo and no frame, so a command script can
        // carry comments.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        // The trimmed command is echoed before anything it prints, so each output can be matched
        // to its command.
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "quit":
                return false;
            case "click":
                // When the object is missing, Find has already printed a message and null is
                // passed on to Host.Click. Report prints only when Host.Click returns a problem
                // text rather than null.
                Report(Host.Click(Find(words, 1)));
                Host.Frame();
                break;
            case "press":
                Host.PointerEnter(Find(words, 1));
                Host.Frame();
                break;
            case "release":
                Host.PointerExit(Find(words, 1));
                Host.Frame();
                break;
            case "key":
                // Key names parse without regard to case, so "space" gives KeyCode.Space. The key
                // is held while Host.Run runs for words[2] seconds and is released before the
                // closing frame.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Host.PressKey(key);
                Host.Run(Number(words, 2));
                Host.ReleaseKey(key);
                Host.Frame();
                break;
            case "swipe":
                // Like wait, swipe is not followed by an extra Host.Frame here.
                Host.Swipe(Number(words, 1), Number(words, 2));
                break;
            case "wait":
                Host.Run(Number(words, 1));
                break;
            case "send":
                // The optional fourth word is passed as the argument, or null when absent. A false
                // result means no receiver for the method named by words[2].
                if (!Host.Send(Find(words, 1), words[2], words.Length > 3 ? words[3] : null))
                {
                    Console.WriteLine("no receiver for " + words[2]);
                }
                Host.Frame();
                break;
            case "prefs":
                if (words.Length > 2)
                {
                    // With a value, the key is first stored as an int parsed in the invariant
                    // culture. With only a key, the key is just printed.
                    PlayerPrefs.SetInt(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
                }
                // A key that was never set prints "(none)" rather than a default value.
                Console.WriteLine(words[1] + " = " + (PlayerPrefs.HasKey(words[1]) ? Prefs(words[1]) : "(none)"));
                break;
            case "type":
                GameObject field = Find(words, 1);
                Text typed = field != null ? field.GetComponent<Text>() : null;
                if (typed != null)
                {
                    // Splitting into at most three parts keeps the text after the object name
                    // whole, spaces included: "type Name hello world" sets "hello world", and
                    // "type Name" empties the field.
                    string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    typed.text = parts.Length > 2 ? parts[2].Trim() : "";
                    Host.Frame();
                }
                else if (field != null)
                {
                    // When the object is missing, Find has already printed a message, so only the
                    // case of an object without a Text is reported here.
                    Console.WriteLine("no Text on " + words[1]);
                }
                break;
            case "show":
                GameObject root = words.Length > 1 ? Find(words, 1) : null;
                // A bare show prints every active root. A name that is not found prints only
                // Find's message.
                if (root != null || words.Length == 1)
                {
                    Console.Write(Show(root));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static GameObject Find(string[] words, int index)
    {
        // A missing word and a failed lookup both give null. The message then shows the name, or
        // "(none)" when the word is absent.
        GameObject go = index < words.Length ? GameObject.Find(words[index]) : null;
        if (go == null)
        {
            Console.WriteLine("no active object named " + (index < words.Length ? words[index] : "(none)"));
        }
        return go;
    }

    static float Number(string[] words, int index)
    {
        // The invariant culture makes "0.5" parse the same on every locale.
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }

    static void Report(string problem)
    {
        if (problem != null)
        {
            Console.WriteLine("cannot click: " + problem);
        }
    }

    static string Prefs(string key)
    {
        // int.MinValue serves as a sentinel: a key set with "prefs k 3" prints "3". When GetInt
        // yields the sentinel, the key is read and printed as a float instead.
        int i = PlayerPrefs.GetInt(key, int.MinValue);
        return i != int.MinValue ? i.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>The active hierarchy under root (every active root when null), one object a line.</summary>
    public static string Show(GameObject root)
    {
        var text = new StringBuilder();
        if (root != null)
        {
            Show(root.transform, 0, text);
        }
        else
        {
            foreach (Transform t in Host.Roots())
            {
                Show(t, 0, text);
            }
        }
        return text.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder text)
    {
        // An inactive object is skipped together with its whole subtree, because its children are
        // visited only further below.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        // Each line is indented two spaces per depth, then holds the name, world position and
        // local scale, followed by the fields of whichever components are present.
        text.Append(' ', depth * 2).Append(t.name).Append(' ').Append(t.position).Append(" scale ").Append(t.localScale);
        Text label = t.GetComponent<Text>();
        if (label != null) text.Append(" text=\"").Append(label.text).Append("\" color=").Append(label.color);
        Image image = t.GetComponent<Image>();
        if (image != null) text.Append(" image=").Append(image.sprite == null ? "none" : image.sprite.name).Append(" color=").Append(image.color).Append(" fill=").Append(image.fillAmount);
        Button button = t.GetComponent<Button>();
        if (button != null) text.Append(" interactable=").Append(button.interactable);
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        // Alpha is printed with at most three decimals, so 0.5 gives "0.5" and 0.33333 gives
        // "0.333".
        if (group != null) text.Append(" alpha=").Append(group.alpha.ToString("0.###", CultureInfo.InvariantCulture)).Append(" groupInteractable=").Append(group.interactable).Append(" blocksRaycasts=").Append(group.blocksRaycasts);
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null) text.Append(" sprite=").Append(sprite.sprite == null ? "none" : sprite.sprite.name).Append(" color=").Append(sprite.color);
        AudioSource audio = t.GetComponent<AudioSource>();
        if (audio != null) text.Append(" clip=").Append(audio.clip == null ? "none" : audio.clip.name).Append(" mute=").Append(audio.mute).Append(" playing=").Append(audio.isPlaying);
        Animator animator = t.GetComponent<Animator>();
        if (animator != null) text.Append(" controller=").Append(animator.runtimeAnimatorController == null ? "none" : animator.runtimeAnimatorController.name);
        Camera camera = t.GetComponent<Camera>();
        if (camera != null) text.Append(" size=").Append(camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture));
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            // Children are visited depth-first in child order, so the output follows the
            // hierarchy's sibling order.
            Show(t.GetChild(i), depth + 1, text);
        }
    }
}
