// The host's part that Unity plays: the build list, the frame loop and the player's taps, drags,
// slides and keys, read as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static constructor runs before Host's first use, so the three scenes are in
/// SceneManager.buildList before Program calls Load(0). The order of the adds sets the indices:
/// Splash is 0, Home is 1 and Game is 2.
/// </summary>
public static class Host
{
    static Host()
    {
        SceneManager.buildList.Add(("Splash", Scenes.Splash));
        SceneManager.buildList.Add(("Home", Scenes.Home));
        SceneManager.buildList.Add(("Game", Scenes.Game));
    }

    // Loads the scene and runs its first frame
    public static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // A command, then one frame
    public static void Do(string line)
    {
        // Only the first space splits the line, so the argument keeps its own spaces. "tap Levels
        // 1v1/Level 3/Lock" gives the command "tap" and the path "Levels 1v1/Level 3/Lock". A bare
        // command gets rest "".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                Button button = Find<Button>(rest);
                // A refusal only prints a line; the frame at the end of Do still runs.
                if (button == null)
                    Console.WriteLine("refused: no button " + rest);
                else if (!button.interactable)
                    Console.WriteLine("refused: " + rest + " is locked");
                else
                    button.onClick.Invoke();
                break;
            case "drag":
                // The item is the text before the first space and the cell is everything after it,
                // so only the cell's name may hold spaces. "drag 3 Selected Player 1" gives item
                // "3" and cell "Selected Player 1".
                string[] ends = rest.Split(' ', 2);
                DragAndDropItem item = Find<DragAndDropItem>(ends[0]);
                DragAndDropCell cell = Find<DragAndDropCell>(ends.Length > 1 ? ends[1] : "");
                // The drop goes straight to EditTeamManager.mInstance with both objects, not
                // through any drag events.
                if (item == null || cell == null)
                    Console.WriteLine("refused: nothing to drop there");
                else if (!item.enabled)
                    Console.WriteLine("refused: " + ends[0] + " is locked");
                else
                    EditTeamManager.mInstance.UpdatePlayer(item.gameObject, cell.gameObject);
                break;
            case "slide":
                // The value is the text after the last space, so the slider's name may hold
                // spaces. "slide Volume 0.5" finds "Volume" and sets 0.5. With no space, cut is
                // -1, the slider stays null and the command is refused.
                int cut = rest.LastIndexOf(' ');
                Slider slider = cut < 0 ? null : Find<Slider>(rest.Substring(0, cut));
                // The value is parsed with the invariant culture, so "0.5" reads the same under
                // any locale.
                if (slider == null)
                    Console.WriteLine("refused: no slider " + rest);
                else
                    slider.value = float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture);
                break;
            case "key":
                // A single character becomes "Alpha" plus it, so "key 1" is KeyCode.Alpha1. Longer
                // names parse without regard to case, so "key space" is KeyCode.Space.
                Engine.Press(Enum.Parse<KeyCode>(rest.Length == 1 ? "Alpha" + rest : rest, true));
                break;
            case "wait":
                // The limit is re-read from rest on every pass. Frames run while the summed
                // Engine.step stays below it, so "wait 0" runs none. The return skips the closing
                // frame that the other commands get.
                for (float waited = 0; waited < float.Parse(rest, CultureInfo.InvariantCulture); waited += Engine.step)
                    Engine.Frame();
                return;
            case "show":
                Show();
                break;
            case "quit":
                // Quit returns at once with no further frame.
                Application.Quit();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // Every other command, refused or unknown ones included, ends with exactly one frame.
        Engine.Frame();
    }

    // The newest active object named so, or whose path ends so ("Levels 1v1/Level 3/Lock"), that has a T
    public static T Find<T>(string name) where T : Component =>
        Engine.Objects.Where(go => go.activeInHierarchy && Path(go) is string path && (path == name || path.EndsWith("/" + name)))
            .Select(go => go.GetComponent<T>()).LastOrDefault(c => c != null);

    /// <summary>
    /// Builds the slash path from the root down by recursing on the parent: a team portrait gives
    /// "Team Setup/3". Find matches names only at whole segments, so "3" matches ".../3" but not
    /// ".../Level 3".
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    // The scene, then each active UI element: text, slider value, whether it can be tapped, its art or colour;
    // and each particle system's start values and whether it plays
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Only objects active in the hierarchy are listed, so hidden panels and the fighters under
        // the inactive holder are left out.
        foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var parts = new List<string>();
            if (go.GetComponent<Text>() is Text text)
                parts.Add("\"" + text.text + "\"");
            if (go.GetComponent<Slider>() is Slider slider)
                parts.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
            if (go.GetComponent<Button>() is Button button)
                parts.Add(button.interactable ? "[tap]" : "[locked]");
            if (go.GetComponent<Image>() is Image image)
                parts.Add(Art(image.sprite, image.color, image.material));
            if (go.GetComponent<RawImage>() is RawImage raw)
                parts.Add(Art(raw.texture, raw.color, raw.material));
            if (go.GetComponent<ParticleSystem>() is ParticleSystem particles)
                parts.Add(string.Format(CultureInfo.InvariantCulture, "size {0} speed {1} lifetime {2} {3}",
                    particles.startSize, particles.startSpeed, particles.startLifetime, particles.isPlaying ? "playing" : "stopped"));
            // Objects without any of these components print nothing, and empty parts are dropped
            // before joining.
            if (parts.Count > 0)
                Console.WriteLine(Path(go) + ": " + string.Join(" ", parts.Where(p => p != "")));
        }
    }

    /// <summary>
    /// Prints the art's name if set. The colour is printed unless art is set and the colour is
    /// white, so tinted or blank images show their colour. A material's name is added if set, so a
    /// greyed level reads as its art name plus "Greyscale".
    /// </summary>
    static string Art(UnityEngine.Object art, Color color, Material material) =>
        string.Join(" ", new[] { art ? art.name : null, art && color == Color.white ? null : color.ToString(), material ? material.name : null }.Where(s => s != null));
}
