/*
 * Runs the InGame scene's scripts outside Unity from a level file whose Key=Value lines go into
 * PlayerPrefs and whose other lines are a facebook login or board moves. Load builds the scene by
 * hand, fills each behaviour's public fields from objects of the same name below it, and calls the
 * Awake methods with the HUD last. Step applies one line to the HUD, and Frames advances simulated
 * time through the HUD's Update and the coroutine clock, so both need Load first. Play chains them
 * and prints what each stage shows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// does unity's part for the InGame scene: loads it, plays a level file and prints what the player sees
public static class InGame
{
    /// <summary>
    /// A power of two, so sums of it are exact and one second is exactly eight frames.
    /// </summary>
    public const float frame = 0.125f;
    public static InGameHudManager hud;
    public static GameObject animacao;
    public static GameObject[] slots = new GameObject[8];
    public static GameObject[] failSlots = new GameObject[8];

    public static void Main(string[] args)
    {
        Play(File.ReadAllLines(args[0]));
    }

    // sets the level's Key=Value lines in PlayerPrefs, as the level map does, then loads the scene:
    // creates its objects, wires the fields by name and calls Awake
    public static void Load(string[] lines)
    {
        // The text after '=' is parsed as an int, so a value that is not a number throws; lines
        // without '=' are left for Play.
        foreach (var line in lines.Where(l => l.Contains('=')))
            PlayerPrefs.SetInt(line.Split('=')[0].Trim(), int.Parse(line.Split('=')[1]));
        // Resets the objects and waiting coroutines so Load can run again; PlayerPrefs are not
        // cleared here.
        GameObject.all.Clear();
        MonoBehaviour.routines.Clear();

        var root = Add("HUD", null, typeof(InGameHudManager));
        var success = Add("successPopup", null, typeof(LevelPopupManager));
        var fail = Add("failPopup", null, typeof(LevelPopupManager));
        Add("points", root, typeof(TMPro.TextMeshPro));
        Add("moves", root, typeof(TMPro.TextMeshPro));
        Add("progressBar", root, typeof(Image)).GetComponent<RectTransform>().rect.width = 300;
        Add("points", success, typeof(Text));
        for (int i = 1; i <= 3; i++)
        {
            Add("mark" + i, root);
            Add("star" + i, success);
        }
        for (int i = 1; i <= 8; i++)
        {
            // Slots 7 and 8 are the sugar goals, yet their children keep the candy7 and candy8
            // names.
            string goal = i <= 6 ? "candy" + i : "sugar" + (i - 6);
            slots[i - 1] = Add(goal, root, typeof(Image));
            Add("candy" + i + "Qtd", slots[i - 1], typeof(Text));
            Add("candy" + i + "Check", slots[i - 1]);
            failSlots[i - 1] = Add(goal, fail);
            Add("candy" + i + "Check", failSlots[i - 1]);
            Add("candy" + i + "Fail", failSlots[i - 1]);
        }
        animacao = Add("Animacao", Add("OverlayCanvas", null), typeof(Animator));
        animacao.SetActive(false);
        success.SetActive(false);
        fail.SetActive(false);

        hud = root.GetComponent<InGameHudManager>();
        foreach (var behaviour in new MonoBehaviour[] { hud, success.GetComponent<LevelPopupManager>(), fail.GetComponent<LevelPopupManager>() })
            foreach (var field in behaviour.GetType().GetFields())
            {
                // Takes the first object, in creation order, named as the field anywhere below the
                // behaviour, so the HUD's points and the success popup's points don't mix; a field
                // that is not a GameObject gets that object's component of its type, or null if
                // the object lacks one, and fields with no match keep their value.
                var o = GameObject.all.Find(g => g.name == field.Name && Below(g.transform, behaviour.transform));
                if (o != null)
                    field.SetValue(behaviour, field.FieldType == typeof(GameObject) ? o : o.GetComponent(field.FieldType));
            }
        // The popups are roots, not below the HUD, so the name match above can't set these.
        hud.successPopup = success.GetComponent<LevelPopupManager>();
        hud.failPopup = fail.GetComponent<LevelPopupManager>();

        // The singleton instances are set before hud.Awake runs.
        Add("GameManager", null, typeof(GameManager)).GetComponent<GameManager>().Awake();
        Add("FacebookConnect", null, typeof(FacebookConnect)).GetComponent<FacebookConnect>().Awake();
        Add("RankingBoxManager", null, typeof(RankingBoxManager)).GetComponent<RankingBoxManager>().Awake();
        hud.Awake();
    }

    static GameObject Add(string name, GameObject parent, params Type[] components)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        foreach (var component in components)
            o.AddComponent(component);
        return o;
    }

    static bool Below(Transform t, Transform root)
    {
        // True when root is any ancestor of t; t itself does not count.
        return t.parent != null && (t.parent == root || Below(t.parent, root));
    }

    // one line after the scene loads: the facebook login, or a move as the board makes it, then a second of frames
    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (line.Trim() == "facebook")
            FacebookConnect.instance.isConnected = true;
        if (words.Length == 0 || words[0] != "move")
            return;
        // Example: "move 10 0 1 1 s2" adds 10 points, destroys candies 0, 1 and 1, then sugar 2.
        hud.currentPoints += int.Parse(words[1]);
        foreach (var piece in words.Skip(2))
        {
            if (piece.StartsWith("s"))
                hud.SugarDestroyed(int.Parse(piece.Substring(1)));
            else
                hud.CandyDestroyed(int.Parse(piece));
        }
        hud.movesLeft--;
        Frames(1);
    }

    // each frame: Update, then the coroutines that are due
    public static void Frames(float seconds)
    {
        // Frames(1) runs 8 frames; a part frame runs whole, so Frames(0.2) runs 2.
        for (float t = 0; t < seconds; t += frame)
        {
            hud.Update();
            MonoBehaviour.RunCoroutines(frame);
        }
    }

    public static bool Ended()
    {
        return hud.successPopup.gameObject.activeSelf || hud.failPopup.gameObject.activeSelf;
    }

    public static void Play(string[] lines)
    {
        Load(lines);
        Console.WriteLine("goals: " + Goals(slots, i => "at (" + slots[i].GetComponent<RectTransform>().anchoredPosition.x + ", " + slots[i].GetComponent<RectTransform>().anchoredPosition.y + ")"));
        Console.WriteLine("marks at: " + hud.mark1.anchoredPosition.x + ", " + hud.mark2.anchoredPosition.x + ", " + hud.mark3.anchoredPosition.x);
        foreach (var line in lines.Where(l => !l.Contains('=')))
        {
            Step(line);
            if (line.StartsWith("move"))
                Console.WriteLine(line + ": points " + hud.points.text + ", moves " + hud.moves.text + ", progress " + hud.progressBar.fillAmount + ", "
                    + Goals(slots, i => Child(slots, i, "Check").activeSelf ? "done" : Child(slots, i, "Qtd").GetComponent<Text>().text + " left"));
        }
        // At most 60 simulated seconds, 480 frames, checking for an open popup after each frame.
        for (float t = 0; t < 60 && !Ended(); t += frame)
            Frames(frame);
        Console.WriteLine("overlay animation: " + (animacao.GetComponent<Animator>().state ?? "not played"));
        var success = hud.successPopup;
        if (success.gameObject.activeSelf)
            Console.WriteLine("success popup: stars " + new[] { success.star1, success.star2, success.star3 }.Count(s => s.activeSelf) + ", points " + success.points.text);
        else if (hud.failPopup.gameObject.activeSelf)
            Console.WriteLine("fail popup: " + Goals(failSlots, i => Child(failSlots, i, "Check").activeSelf ? "checked" : "failed"));
        else
            Console.WriteLine("no popup opened");
        // Shows keys starting with L, such as Level1Score, in sorted key order, including ones the
        // level file set.
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.values.Where(p => p.Key.StartsWith("L")).Select(p => p.Key + "=" + p.Value)));
    }

    static GameObject Child(GameObject[] slotsOf, int i, string part)
    {
        // Looks up by slot number, so slot 6, the sugar1 goal, is asked for candy7Check.
        return slotsOf[i].transform.FindChild("candy" + (i + 1) + part).gameObject;
    }

    // the shown goal slots, each with its state
    static string Goals(GameObject[] slotsOf, Func<int, string> state)
    {
        // Inactive slots are skipped, so hidden goals leave no entry.
        return string.Join(", ", Enumerable.Range(0, 8).Where(i => slotsOf[i].activeSelf).Select(i => slotsOf[i].name + " " + state(i)));
    }
}
