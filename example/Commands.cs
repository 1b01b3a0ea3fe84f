/*
 * Runs one text command against the running scene: a tap on a component method by reflection,
 * waiting, setting the robot's joystick input, holding a key for one frame step, or printing the
 * active object tree. Execute splits the line on spaces and skips blank lines and lines starting
 * with #. It then dispatches on the first word and reads any numbers with the invariant culture.
 * The show command walks each root object depth-first through Show, then folds runs of identical
 * consecutive lines into one line with a count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: taps, waiting, the joystick, keys, and a look at the screen.
/// </summary>
public static class Commands
{
    public static void Execute(string line)
    {
        // RemoveEmptyEntries stops repeated spaces from making empty words, so "wait  2" still has
        // 2 as words[1].
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        switch (words[0])
        {
            case "click":
                // The second word is Type.Method and an optional third word is its argument, as in
                // "click GameStartHandler.PlayButtonClicked"; a missing second word makes words[1]
                // throw.
                Click(words[1], words.Skip(2).FirstOrDefault());
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "stick":
                var hero = (HeroCtrl)Engine.Find(typeof(HeroCtrl));
                hero.h = Number(words[1]);
                hero.v = Number(words[2]);
                break;
            case "key":
                // Enum.Parse here is case-sensitive, so the word must match a KeyCode member
                // exactly, such as "Space".
                var key = Enum.Parse<KeyCode>(words[1]);
                // The key stays in keysHeld only for the single FrameStep run below, then is taken
                // out again.
                Engine.keysHeld.Add(key);
                Engine.Run(Engine.FrameStep);
                Engine.keysHeld.Remove(key);
                break;
            case "show":
                var lines = new List<string>();
                foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
                {
                    Show(root, 0, lines);
                }
                // Copies made one after another, such as spent shells, take one line.
                for (int i = 0, n; i < lines.Count; i += n)
                {
                    // n measures the run of equal lines starting at i: for lines a, b, b, b, c it
                    // is 3 at i = 1, printing "b x3" and moving i to 4.
                    for (n = 1; i + n < lines.Count && lines[i + n] == lines[i]; n++)
                    {
                    }
                    Console.WriteLine(n > 1 ? lines[i] + " x" + n : lines[i]);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// What a tap on a button does: the public method on the first active component of the type.
    /// </summary>
    private static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        // The first word is matched by simple type name against every type in the assembly that
        // declares GameConstants, and the first match wins.
        Type type = typeof(GameConstants).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        Component component = type == null ? null : Engine.Find(type);
        if (component == null)
        {
            Console.WriteLine("nothing active is a " + parts[0]);
            return;
        }
        // A target without a dot has no parts[1], so this throws before anything is invoked.
        MethodInfo method = type.GetMethod(parts[1]);
        // A given argument is converted to the type of the method's first parameter, e.g. "3" to
        // int 3; with none, null arguments suit a parameterless method.
        object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // DoNotWrapExceptions lets the invoked method's own exception reach the caller instead of
        // a TargetInvocationException around it.
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    private static void Show(GameObject obj, int depth, List<string> lines)
    {
        // An inactive object is left out together with its whole subtree, since children are only
        // reached through this recursion.
        if (!obj.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + obj.name;
        if (obj.GetComponent<Text>() != null)
            line += " \"" + obj.GetComponent<Text>().text + "\"";
        if (obj.GetComponent<Image>() != null)
            line += " fill " + obj.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (obj.GetComponent<Button>() != null)
            line += obj.GetComponent<Button>().interactable ? " interactable" : " not interactable";
        lines.Add(line);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Show(obj.transform.GetChild(i).gameObject, depth + 1, lines);
        }
    }
}
