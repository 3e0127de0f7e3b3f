// The host: does the part of the Unity engine and editor for the game in src/. It holds the two
// scenes (Scenes.cs), loads them, runs frames of 0.02 s and feeds the keys and clicks typed on
// standard input, then prints what the screen shows.
using System;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Each simulated frame lasts this long, and typed seconds are turned into frames of this
    /// length.
    /// </summary>
    private const float FrameTime = 0.02f;
    private static bool quit;

    static Host()
    {
        // Subscribed once per process; Start resets the flag so the game can be started again.
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Registers the scenes, loads MainMenuScene and prints its screen.</summary>
    public static void Start()
    {
        // The flag is cleared so that a quit in an earlier run does not stop this one.
        quit = false;
        SceneManager.Register("MainMenuScene", Scenes.MainMenu);
        SceneManager.Register("GameScene", Scenes.Game);
        SceneManager.LoadScene("MainMenuScene");
        // LoadScene only queues the builder, and the scene is built, awoken and started at the end
        // of a frame, so one frame must run before there is anything to print.
        RunFrames(1);
        PrintScreen();
    }

    /// <summary>Runs one typed command and prints the screen; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !quit;
        string command = words[0].ToLowerInvariant();
        float seconds = FrameTime;
        // For click, the second word is a button name, so it is not parsed as a number; for every
        // other command it is.
        if (words.Length > 1 && command != "click" && !float.TryParse(words[1], out seconds))
        {
            Console.WriteLine($"not a number of seconds: {words[1]}");
            return true;
        }
        // For example, "wait 1" gives 1 / 0.02 = 50 frames, and "wait 0.001" rounds to 0 and is
        // raised to 1.
        int frames = Math.Max(1, (int)MathF.Round(seconds / FrameTime));
        switch (command)
        {
            case "look":
                // Only active roots are listed, and Look skips inactive branches under them.
                foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Look(root, "");
                break;
            case "wait":
                RunFrames(frames);
                break;
            case "click":
                // Only buttons on active objects are found, and names match without regard to
                // case. A lone "click" finds nothing.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => words.Length > 1 && b.name.Equals(words[1], StringComparison.OrdinalIgnoreCase));
                if (button == null)
                {
                    Console.WriteLine($"no visible button named {string.Join(' ', words.Skip(1))}");
                    return true;
                }
                button.onClick.Invoke();
                // One frame runs after the handlers, so that effects they queue, such as a scene
                // load, have happened before printing.
                RunFrames(1);
                break;
            default:
                KeyCode[] keys = new KeyCode[0];
                foreach (string name in words[0].Split('+'))
                {
                    // Enum.TryParse also accepts digit strings, and IsDefined rejects those that
                    // name no key, such as 9.
                    if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key))
                    {
                        Console.WriteLine($"no key named {name}");
                        return true;
                    }
                    keys = keys.Append(key).ToArray();
                }
                // A chord like "w+e 0.5" holds W and E for 25 frames; E counts as pressed only on
                // the first of them.
                RunFrames(frames, keys);
                break;
        }
        if (quit) Console.WriteLine("the game quit");
        else PrintScreen();
        return !quit;
    }

    private static void RunFrames(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames && !quit; i++)
        {
            Input.Hold(keys);
            Engine.RunFrame(FrameTime);
        }
        // Releasing every key after the command means that a key named again in the next command
        // counts as newly pressed.
        Input.Hold();
    }

    private static void PrintScreen()
    {
        // Empty texts are left out; buttons are shown by name in brackets after all texts.
        var shown = Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text).Where(t => !string.IsNullOrEmpty(t))
            .Concat(Object.FindObjectsOfType<Button>().Select(b => $"[{b.name}]"));
        Console.WriteLine("screen: " + string.Join(" | ", shown));
    }

    private static void Look(Transform transform, string indent)
    {
        // An inactive object is skipped together with all of its children.
        if (!transform.gameObject.activeInHierarchy) return;
        Vector3 angles = transform.eulerAngles;
        // A rotation is shown only when it is not zero; for example, after moving with D the
        // player shows turned (0, 90, 0).
        string turned = angles.x != 0f || angles.y != 0f || angles.z != 0f ? $" turned {angles}" : "";
        // Each component adds its own fragment, and an Image shows its sprite name or, without
        // one, its fill amount.
        string shows = string.Concat(transform.gameObject.GetComponents<Component>().Select(component => component switch
        {
            TextMeshProUGUI text => $" text \"{text.text}\"",
            Image image => image.sprite != null ? $" sprite {image.sprite.name}" : $" fill {image.fillAmount:0.##}",
            IRocketLabObjectParent parent when parent.HasRocketLabObject() => $" holds {parent.GetRocketLabObject().name}",
            CinemachineFreeLook camera => $" priority {camera.Priority}",
            CinemachineVirtualCamera camera => $" priority {camera.Priority}",
            AudioSource source => $" volume {source.volume:0.#}",
            _ => "",
        }));
        Console.WriteLine($"{indent}{transform.name} {transform.position}{turned}{shows}");
        foreach (Transform child in transform) Look(child, indent + "  ");
    }
}
