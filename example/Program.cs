/*
 * Drives the scene from standard input: Main loads it and prints the tree, then for each line runs
 * Execute and prints again until input ends. Command lookup and printing share Active(), a
 * depth-first pre-order walk over Scene.Roots. That walk drops an inactive object together with
 * its whole subtree, so hidden panels can't be typed into, clicked or seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene, then reads lines from standard input. "type TEXT" fills
/// the name field; "click NAME [N]" clicks the N-th (from 1) active button of that name. After each
/// line the frame ends and the active tree is printed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
            Print();
        }
    }

    public static void Execute(string line)
    {
        // Splitting into at most two parts keeps spaces in the argument: "type Ann Lee" gives
        // ["type", "Ann Lee"], and an empty line gives [""], which falls through to the usage
        // text.
        string[] words = line.Trim().Split(' ', 2);
        if (words[0] == "type")
        {
            // The first active object in walk order that has an InputField gets the text; if no
            // such object is active, First throws.
            Active().Select(entry => entry.obj.GetComponent<InputField>()).First(field => field != null).text = words.Length > 1 ? words[1] : string.Empty;
        }
        else if (words[0] == "click" && words.Length > 1)
        {
            string[] target = words[1].Split(' ');
            int n = target.Length > 1 ? int.Parse(target[1]) : 1;
            // Only objects of that name that carry a Button are counted: "click Close 2" takes the
            // second such Close in walk order, and an N past the end or below 1 gives null.
            Button button = Active().Where(entry => entry.obj.name == target[0]).Select(entry => entry.obj.GetComponent<Button>()).Where(found => found != null).ElementAtOrDefault(n - 1);
            if (button == null)
            {
                Console.WriteLine("no active button " + words[1]);
            }
            else
            {
                button.Click();
            }
        }
        else
        {
            Console.WriteLine("type TEXT | click NAME [N]");
        }
        // Runs after every line, including the usage text and a failed click.
        UnityEngine.Object.EndFrame();
    }

    static IEnumerable<(GameObject obj, int depth)> Active()
    {
        return Scene.Roots.SelectMany(root => Active(root.transform, 0));
    }

    static IEnumerable<(GameObject obj, int depth)> Active(Transform transform, int depth)
    {
        // Checking activeSelf alone is enough because a child is only reached through active
        // ancestors.
        if (!transform.gameObject.activeSelf)
        {
            yield break;
        }
        yield return (transform.gameObject, depth);
        for (int i = 0; i < transform.childCount; i++)
        {
            foreach ((GameObject obj, int depth) child in Active(transform.GetChild(i), depth + 1))
            {
                yield return child;
            }
        }
    }

    static void Print()
    {
        foreach ((GameObject obj, int depth) in Active())
        {
            string line = new string(' ', depth * 2) + obj.name;
            Text text = obj.GetComponent<Text>();
            InputField field = obj.GetComponent<InputField>();
            Image image = obj.GetComponent<Image>();
            Button button = obj.GetComponent<Button>();
            RectTransform rect = obj.GetComponent<RectTransform>();
            line += text != null ? " text=\"" + text.text + "\"" : string.Empty;
            line += text != null && !text.color.Equals(default(Color)) ? " color=" + text.color : string.Empty;
            line += field != null ? " input=\"" + field.text + "\"" : string.Empty;
            line += image != null && image.sprite != null ? " sprite=" + image.sprite.name : string.Empty;
            line += image != null && !image.enabled ? " hidden" : string.Empty;
            line += button != null ? (button.enabled ? " [button]" : " [button disabled]") : string.Empty;
            // Zero position and size are left out; rect is never null, as the GameObject
            // constructor adds a RectTransform to every object.
            line += rect.anchoredPosition3D.Equals(default(Vector3)) ? string.Empty : " pos=" + rect.anchoredPosition3D;
            line += rect.sizeDelta.Equals(default(Vector2)) ? string.Empty : " size=" + rect.sizeDelta;
            Console.WriteLine(line);
        }
    }
}
