using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side: keeps the game's data in one folder between launches, loads the scene named
/// by the first argument (MainMenu by default), then reads one action a line from standard input
/// until it ends or the game quits, and saves the PlayerPrefs.
///   wait SECONDS            run the game that long
///   tap OBJECT METHOD [ARG] a button, slider or joystick event sent to OBJECT
///   slide OBJECT VALUE      a Slider dragged to VALUE
///   swipe left|right        a swipe across the screen
///   touch OBJECT OTHER      OTHER's collider enters OBJECT's trigger
///   show OBJECT             whether OBJECT is active, and its Text, Image or Slider value, its
///                           AudioSource, or else its position and rotation
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        EngineHost.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MyAdmobAds"));
        Scenes.Register();
        EngineHost.Start(args.Length > 0 ? args[0] : "MainMenu");
        EngineHost.Frame();
        string line;
        while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Act(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("cannot read: " + line);
            }
        }
        EngineHost.SavePlayerPrefs();
    }

    static void Act(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "tap":
                GameObject target = Find(words[1]);
                if (target == null) return;
                ParameterInfo parameter = target.GetComponents<Component>()
                    .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    .FirstOrDefault(m => m.Name == words[2])?.GetParameters().FirstOrDefault();
                target.SendMessage(words[2], parameter == null ? null : Argument(parameter.ParameterType, words.Length > 3 ? words[3] : ""));
                break;
            case "slide":
                Slider slider = Find(words[1])?.GetComponent<Slider>();
                if (slider == null) return;
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "swipe":
                var right = new Vector2(300, 200);
                var left = new Vector2(100, 200);
                if (words[1] == "left") EasyTouch.Swipe(right, left);
                else EasyTouch.Swipe(left, right);
                break;
            case "touch":
                GameObject trigger = Find(words[1]);
                GameObject other = Find(words[2]);
                if (trigger == null || other == null) return;
                trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                break;
            case "show":
                Show(words[1]);
                return;
            default:
                Console.WriteLine("unknown action: " + words[0]);
                return;
        }
        EngineHost.Frame();
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no active object named " + name);
        return found;
    }

    static object Argument(Type type, string text)
    {
        if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
        if (type == typeof(Vector2))
        {
            float[] xy = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Vector2(xy[0], xy[1]);
        }
        return text;
    }

    static void Show(string name)
    {
        GameObject shown = EngineHost.Find(name);
        if (shown == null)
        {
            Console.WriteLine(name + ": not in the scene");
            return;
        }
        string value = shown.GetComponent<Text>()?.text
            ?? (shown.GetComponent<Slider>()?.value.ToString(CultureInfo.InvariantCulture))
            ?? Describe(shown.GetComponent<Image>())
            ?? Describe(shown.GetComponent<AudioSource>())
            ?? "position " + shown.transform.position + ", rotation " + shown.transform.rotation;
        Console.WriteLine(name + ": " + (shown.activeInHierarchy ? "active" : "inactive") + (value == null ? "" : ", " + value));
    }

    static string Describe(Image image)
    {
        if (image == null) return null;
        Sprite sprite = image.overrideSprite ?? image.sprite;
        return "sprite " + (sprite == null ? "none" : sprite.name) + ", fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + ", color " + image.color;
    }

    static string Describe(AudioSource source)
    {
        if (source == null) return null;
        return "clip " + (source.clip == null ? "none" : source.clip.name) + ", volume " + source.volume.ToString(CultureInfo.InvariantCulture) + (source.isPlaying ? ", playing" : ", stopped");
    }
}
