// Does Unity's part for the gameplay scene: plays its frames, takes a player's commands and prints
// what the player sees.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
    const float frame = 1 / 60f;
    public const string commands = "run SECONDS, key Escape, click NAME, set Class.field VALUE";

    public GamePlay gamePlay;

    public Host()
    {
        Load();
    }

    // Loads the gameplay scene anew and plays its first frame, as Unity does before the player sees it.
    void Load()
    {
        gamePlay = GameplayScene.Load();
        PlayerLoop.Frame(frame);
    }

    // Carries out one command and prints what the player then sees; false once the program ends.
    public bool Do(string line)
    {
        // Repeated spaces are ignored. An empty line gives the command "", which falls to the
        // unknown case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "run" && words.Length == 2
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Frames are rounded: run 1 plays 60, run 0.05 plays 3, and run 0.02 plays 1 (1.2
            // rounded). Zero or negative seconds play none.
            for (int i = 0; i < Math.Round(seconds / frame); i++)
            {
                PlayerLoop.Frame(frame);
            }
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            // Key names are case-sensitive. The key is held only for the one frame played here,
            // which clears it at its end.
            Input.Press(key);
            PlayerLoop.Frame(frame);
        }
        else if (command == "click" && words.Length == 2 && Button(words[1]) is MethodInfo button)
        {
            // A click calls the method at once and plays no frame, so its effects show without
            // time passing.
            button.Invoke(gamePlay, null);
        }
        else if (command == "set" && words.Length == 3 && Signal(words[1]) is FieldInfo signal)
        {
            try
            {
                // Invariant culture, so "42.7" always parses with a dot. Text that does not parse
                // or fit the field is reported, and nothing is set.
                signal.SetValue(null, Convert.ChangeType(words[2], signal.FieldType, CultureInfo.InvariantCulture));
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Console.WriteLine("not a value of " + words[1] + ": " + words[2]);
                return true;
            }
        }
        else
        {
            Console.WriteLine("unknown command or name: " + line + " (" + commands + ")");
            return true;
        }

        // Quitting, or loading a scene by name, ends the program before anything is shown. A level
        // asked by index loads the scene anew instead.
        if (Application.quitAsked || Application.levelAsked is string)
        {
            Console.WriteLine(Application.quitAsked ? "Application.Quit asked: the program ends"
                : "Application.LoadLevel(\"" + Application.levelAsked + "\") asked: that scene is the rest of the game; the program ends");
            return false;
        }
        if (Application.levelAsked is int)
        {
            // Cleared first, or every later command would load the scene again.
            Application.levelAsked = null;
            Load();
        }
        Show();
        return true;
    }

    // A button of the UI: a public method of GamePlay, without parameters.
    static MethodInfo Button(string name)
    {
        // DeclaredOnly keeps inherited methods such as ToString and GetType from counting as
        // buttons.
        MethodInfo method = typeof(GamePlay).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        return method != null && method.GetParameters().Length == 0 ? method : null;
    }

    // What another script of the game signals: a public static field of the game's own classes.
    static FieldInfo Signal(string name)
    {
        string[] parts = name.Split('.');
        // GetType takes a full name, so only classes outside any namespace match. "Time.timeScale"
        // finds nothing, since Time is UnityEngine.Time.
        return parts.Length == 2 ? typeof(GamePlay).Assembly.GetType(parts[0])?.GetField(parts[1], BindingFlags.Public | BindingFlags.Static) : null;
    }

    public void Show()
    {
        Console.WriteLine("level " + PlayerPrefs.GetInt("Levels") + " | score " + gamePlay.score.text + " | time " + gamePlay.remTime.text
            + " | mission " + gamePlay.txtMission.text + " | bar " + gamePlay.progressBar.fillAmount + " " + gamePlay.progressBar.color
            + " | time scale " + Time.timeScale + " | frozen: " + string.Join(", ", gamePlay.Vehicles
            .Where(v => v.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll).Select(v => v.name)));
        Console.WriteLine("active: " + string.Join(", ", PlayerLoop.objects.Where(o => o.activeInHierarchy)
            .Select(o => o.transform.parent == null ? o.name : o.transform.parent.gameObject.name + "/" + o.name)));
        Console.WriteLine("ads asked for: " + string.Join(", ", gamePlay.allAdsObj.asked));
    }
}
