// The console host: builds the farm scene, runs frames of 1/30 s and feeds the clicks and keys typed on the
// console, one command a line; after each command it prints what the player would see.
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Console = System.Console;

public static class FarmConsole
{
    /// <summary>
    /// Each click, press or release costs one frame of this length; `hold` and `wait` run for their
    /// seconds through Host.Run.
    /// </summary>
    const float FrameTime = 1f / 30f;
    const string Help = "Commands: click NAME | press KEY | hold KEY[+KEY] SECONDS | wait SECONDS | menu OBJECT ITEM | quit";

    // dotnet run --project example [-- --unlock N]: N is the designer's unlock-to-level setting
    public static void Main(string[] args)
    {
        int unlock;
        // Only exactly two arguments, `--unlock` followed by an integer, change the setting; any
        // other arguments are ignored and it keeps its value.
        if (args.Length == 2 && args[0] == "--unlock" && int.TryParse(args[1], out unlock))
            FarmScene.UnlockToThisLevel = unlock;
        FarmScene.Build();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo or a screen, so a
            // script of commands can carry its own notes.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            bool go = Execute(line);
            // The screen is printed even after `quit`, and only then does the loop stop.
            Console.WriteLine(Screen());
            if (!go)
                break;
        }
    }

    // False when the game should stop: quit, or the game asked to (Escape on the main menu).
    public static bool Execute(string line)
    {
        // Only the command word is lowercased; button and object names keep their case and are
        // matched exactly, while key names are matched ignoring case.
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
        float seconds;
        KeyCode[] keys;
        if (command == "quit")
            return false;
        if (command == "click" && words.Length == 2)
            Click(words[1]);
        else if (command == "press" && words.Length == 2 && Keys(words[1], out keys))
        {
            // The keys go down for one frame, then come up and a second frame runs, so a press
            // always takes 2/30 s.
            foreach (KeyCode k in keys) Host.KeyDown(k);
            Host.Frame(FrameTime);
            foreach (KeyCode k in keys) Host.KeyUp(k);
            Host.Frame(FrameTime);
        }
        else if (command == "hold" && words.Length == 3 && Keys(words[1], out keys) && Seconds(words[2], out seconds))
        {
            // For `hold W 3.5`, W stays down through Host.Run(3.5), then it is released and one
            // more frame runs.
            foreach (KeyCode k in keys) Host.KeyDown(k);
            Host.Run(seconds);
            foreach (KeyCode k in keys) Host.KeyUp(k);
            Host.Frame(FrameTime);
        }
        else if (command == "wait" && words.Length == 2 && Seconds(words[1], out seconds))
            Host.Run(seconds);
        else if (command == "menu" && words.Length >= 3)
            Menu(words[1], string.Join(" ", words, 2, words.Length - 2));
        else
            Console.WriteLine(Help);
        // Unknown or malformed commands print the help and still return false once the game has
        // asked to quit.
        return !Application.isQuitRequested;
    }

    static bool Keys(string text, out KeyCode[] keys)
    {
        // `W+D` gives two keys held together; an empty name, as in `W+`, fails to parse and
        // rejects the whole command.
        string[] names = text.Split('+');
        keys = new KeyCode[names.Length];
        for (int i = 0; i < names.Length; i++)
            if (!System.Enum.TryParse(names[i], true, out keys[i]) || int.TryParse(names[i], out _))
            {
                Console.WriteLine("Unknown key \"" + names[i] + "\" (KeyCode names: W, UpArrow, Space, Escape, Alpha1...)");
                return false;
            }
        return true;
    }

    static bool Seconds(string text, out float seconds)
    {
        // The invariant culture makes `3.5` parse whatever the machine's locale; negative values
        // and NaN fail the `>= 0` test.
        bool ok = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
        if (!ok)
            Console.WriteLine("Not a number of seconds: " + text);
        return ok;
    }

    static void Click(string name)
    {
        foreach (Button b in Object.FindObjectsOfType<Button>())
        {
            // Only the first active, enabled button with that exact name is clicked, in the order
            // FindObjectsOfType returns them.
            if (b.name != name || !b.isActiveAndEnabled)
                continue;
            // as in Unity, an exception in a click handler is logged and the game goes on
            try { b.onClick.Invoke(); }
            catch (System.Exception e) { Debug.LogException(e); }
            Host.Frame(FrameTime);
            return;
        }
        Console.WriteLine("No button \"" + name + "\" to click.");
    }

    // The editor's context menu. As in the editor, the item runs outside play: play stops, the item runs on the
    // scene as designed, and play starts again from the start.
    static void Menu(string name, string item)
    {
        // The object is checked first so that a wrong object name and a wrong item name print
        // different messages.
        if (!Object.FindObjectsOfType<GameObject>().Any(go => go.name == name))
            Console.WriteLine("No object \"" + name + "\" in the scene.");
        else if (MenuItem(name, item) == null)
            Console.WriteLine("No menu item \"" + item + "\" on \"" + name + "\".");
        else
        {
            // The item is looked up again after Build(false), so it runs on the script found at
            // that point; method.Invoke wraps any exception, hence the unwrapping to
            // InnerException.
            FarmScene.Build(false);
            try { MenuItem(name, item)(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            Host.LoadScene();
            Host.Frame(FrameTime);
        }
    }

    // the method marked [ContextMenu] with that item name on the scripts of the object of that name
    static System.Action MenuItem(string name, string item)
    {
        // Public and non-public instance methods are searched, and the first script whose object
        // name and [ContextMenu] item both match wins.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (script.name == name && method.GetCustomAttribute<ContextMenu>()?.menuItem == item)
                    return () => method.Invoke(script, null);
        return null;
    }

    static string At(Vector3 v)
    {
        // Round maps values smaller than 0.05 in magnitude to zero, so -0.03 prints as 0.0 instead
        // of -0.0.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", Round(v.x), Round(v.y), Round(v.z));
    }

    static float Round(float f)
    {
        return Mathf.Abs(f) < 0.05f ? 0 : f;
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        _menuSystem menu = _menuSystem.Instance;
        _game game = _game.Instance;
        if (menu == null || game == null)
            return "(no game in the scene)";
        s.AppendLine("[" + menu.current + "]");
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text))
                s.AppendLine("  " + t.name + ": " + t.text);
        StringBuilder buttons = new StringBuilder();
        foreach (Button b in Object.FindObjectsOfType<Button>())
        {
            if (!b.isActiveAndEnabled)
                continue;
            _levelSelectButton select = b.GetComponent<_levelSelectButton>();
            // A level-select button shows as locked when its image uses the menu's
            // LevelUnavailable material.
            bool locked = select != null && select.Image != null && select.Image.material == menu.LevelUnavailable;
            buttons.Append(buttons.Length > 0 ? ", " : "").Append(b.name).Append(locked ? " (locked)" : "");
        }
        s.AppendLine("  Buttons: " + (buttons.Length > 0 ? buttons.ToString() : "none"));
        _points points = game.GetComponent<_points>();
        _hud hud = game.GetComponent<_hud>();
        s.Append("  Lives: " + hud.currentLife + (hud.hasDied ? " (all lost)" : ""));
        s.Append("  Points: " + points.textObject.GetComponent<Text>().text);
        s.Append("  Item: " + game.GetComponent<_inventory>().currentItem);
        _musicFX music = FarmScene.audio != null ? FarmScene.audio.GetComponent<_musicFX>() : null;
        // A song counts as playing only when one is set and its source at that enum index is
        // playing.
        bool playing = music != null && music.currentSong != _musicFX.songName.None && music.songs[(int)music.currentSong].isPlaying;
        s.AppendLine("  Music: " + (playing ? music.currentSong.ToString() : "off") + (AudioListener.pause ? "  Sound: paused" : ""));

        _menuSystem.menuScreen now = menu.current;
        // Position and checkpoint lines appear only for levels 1 and above, and only on the HUD or
        // one of the five in-level overlay screens; level 0 and the menus stop the screen here.
        bool running = game.currentLevel > 0 && game.levels != null && game.currentLevel < game.levels.Length
            && (now == _menuSystem.menuScreen.HUD || now == _menuSystem.menuScreen.pause || now == _menuSystem.menuScreen.quitConfirm
            || now == _menuSystem.menuScreen.levelBegin || now == _menuSystem.menuScreen.levelFail || now == _menuSystem.menuScreen.levelComplete);
        if (!running)
            return s.ToString().TrimEnd();
        GameObject who = game.characters[game.currentCharacter];
        string what = "Player";
        // The quad takes precedence when ridden, then the running tractor; otherwise the current
        // character is shown.
        if (FarmScene.quad.GetComponent<_atv>().RiderIsOnQuad)
        {
            who = FarmScene.quad;
            what = "Quad";
        }
        else if (FarmScene.tractor.GetComponent<_vehicleMovement>().isOn)
        {
            who = FarmScene.tractor;
            what = "Tractor";
        }
        if (who.activeInHierarchy)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} at {1} heading {2:0}", what, At(who.transform.position), System.Math.Round(who.transform.eulerAngles.y) % 360));
        _level level = game.levels[game.currentLevel];
        _checkpoint current = _checkpoint.Current;
        if (level.IsFreeRoamingLevel)
            s.AppendLine("  Level " + game.currentLevel + " (free roaming): " + level.numLostSheep + " lost sheep to find");
        else if (current != null)
            s.AppendLine(string.Format("  Level {0}: checkpoint {1} of {2}, {3} at {4}", game.currentLevel, level.currentCheckpoint + 1,
                level.Checkpoints.Length, current.name, At(current.transform.position)));
        else
            s.AppendLine("  Level " + game.currentLevel + ": no checkpoint left");
        return s.ToString().TrimEnd();
    }
}
