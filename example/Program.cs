using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for the game's scenes, from MainMenu on, and takes one typed
/// command a line. Every result comes from the game's scripts.
/// </summary>
public static class Program
{
    static Program()
    {
        // Runs before Main's first load; a scene name that was never registered would load as an
        // empty scene with loadedLevel -1.
        Scenes.Register();
    }

    public static void Main()
    {
        Do("load MainMenu");
        for (string line; (line = Console.ReadLine()) != null; )
        {
            try
            {
                Do(line);
            }
            catch (Exception exception)
            {
                Console.WriteLine("error: " + exception.Message);
            }
        }
    }

    public static void Do(string line)
    {
        // Runs of spaces are dropped, so "  click   Play " gives ["click", "Play"], and a blank
        // line gives no words and hits the null case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // "click SetLevel 3" passes a boxed 3; with no third word the method gets null.
                Click(words[1], words.Length > 2 ? int.Parse(words[2]) : (object)null);
                break;
            case "wait":
                // "wait 1" runs Math.Round(1 / 0.02) = 50 frames, while "wait 0.005" rounds to 0
                // frames and does nothing.
                EngineHost.Run(float.Parse(words[1]));
                break;
            case "key":
                EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "enter":
            case "exit":
                // "enter ParkingPosition Bus1" sends OnTriggerEnter, with Bus1's collider, to
                // every script on ParkingPosition.
                Trigger(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2]);
                break;
            case "set":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "get":
                Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1]));
                break;
            case "load":
                // Cuts from the raw line, not the words, so a name with spaces survives: "load
                // Environment Selection" becomes "Environment Selection".
                EngineHost.Load(line.Trim().Substring(4).Trim());
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// A button press: the public method on the first active script that has it.
    /// </summary>
    private static void Click(string method, object value)
    {
        // GetMethod without flags finds only public methods. The first matching script in object
        // order decides the object, and SendMessage then reaches every script on that object,
        // private methods included.
        MonoBehaviour script = EngineHost.Objects.Where(go => go.activeInHierarchy)
            .SelectMany(go => go.GetComponents<MonoBehaviour>())
            .FirstOrDefault(each => each.GetType().GetMethod(method) != null);
        if (script)
        {
            script.gameObject.SendMessage(method, value);
        }
        else
        {
            Console.WriteLine("no active script has " + method);
        }
    }

    /// <summary>
    /// The physics event: the object's collider entering or leaving the trigger.
    /// </summary>
    private static void Trigger(string message, string trigger, string name)
    {
        GameObject triggerObject = GameObject.Find(trigger);
        // The ?. is needed because Find returns null for a missing or inactive object.
        Collider other = GameObject.Find(name)?.GetComponent<Collider>();
        if (triggerObject && other)
        {
            triggerObject.SendMessage(message, other);
        }
        else
        {
            Console.WriteLine("no active trigger " + trigger + " or collider " + name);
        }
    }

    private static void Show()
    {
        foreach (GameObject go in EngineHost.Objects.Where(go => go.activeInHierarchy))
        {
            string shows = "";
            foreach (Text text in go.GetComponents<Text>())
            {
                shows += " text \"" + text.text + "\"";
            }
            foreach (Image image in go.GetComponents<Image>())
            {
                shows += " image " + (image.enabled ? "on" : "off") + " fill " + image.fillAmount + (image.sprite ? " " + image.sprite.name : "");
            }
            foreach (LensFlare flare in go.GetComponents<LensFlare>())
            {
                shows += " flare " + (flare.enabled ? "on" : "off");
            }
            foreach (AudioSource sound in go.GetComponents<AudioSource>().Where(sound => sound.isPlaying))
            {
                shows += " playing";
            }
            Console.WriteLine(go.name + shows);
        }
    }
}
