// Host example: does Unity's part of starting the game (a GameObject with GameEntrance, frames on
// the engine stand-in's simulated clock) and lets a person tap, wait and look, one line at a time.
using System;
using System.Globalization;
using FairyGUI;
using TMPro;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Engine.Reset();
        new GameObject("GameEntrance").AddComponent<GameEntrance>();
        Engine.Run(0.5f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Split with a count of 2 keeps everything after the first space, spaces included, in
            // words[1], so a path may hold spaces.
            string[] words = line.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "tap":
                    // Tap giving null is taken to mean nothing at that path could be tapped.
                    Console.WriteLine(GRoot.inst.Tap(words[1]) != null ? "tapped " + words[1] : "cannot tap " + words[1]);
                    break;
                case "wait":
                    // The invariant culture makes "1.5" mean one and a half seconds whatever the
                    // machine's locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                // A blank line prints nothing but still gets the half second of frames below.
                case "":
                    break;
                default:
                    Console.WriteLine("lines: tap <path> | wait <seconds> | show");
                    break;
            }
            // Every line, known or not, is followed by half a second of frames, so tweens and
            // awaited steps started by a tap move on before the next line is read.
            Engine.Run(0.5f);
        }
        Engine.Quit();
    }

    static void Show()
    {
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            GObject screen = GRoot.inst.GetChildAt(i);
            if (screen.visible)
            {
                Console.WriteLine("== " + screen.name);
                // A screen that is not a GComponent becomes null here; ShowChildren's loop
                // condition then prints nothing.
                ShowChildren(screen as GComponent, screen.name);
            }
        }
        Console.WriteLine("== table");
        foreach (GameObject root in Engine.SceneRoots)
        {
            ShowObject(root.transform, root.name);
        }
    }

    static void ShowChildren(GComponent com, string path)
    {
        for (int i = 0; com != null && i < com.numChildren; i++)
        {
            GObject child = com.GetChildAt(i);
            if (!child.visible)
            {
                continue;
            }
            // A list item, or a child whose name its siblings share, is tapped by its index.
            bool byIndex = com is GList || NameRepeats(com, child.name);
            // For example, the items of a GList shown at "UIShop/coinList" get the paths
            // "UIShop/coinList/0", "UIShop/coinList/1" and so on, whatever their names.
            string childPath = path + "/" + (byIndex ? i.ToString() : child.name);
            string state = child switch
            {
                GButton button => Quote(button.title) + (button.selected ? " selected" : ""),
                GTextField text => Quote(text.text),
                GLoader loader => loader.url,
                _ => ""
            };
            // Each line reads path, type name, then the title, text or url and any " selected" or
            // " grayed" flags.
            Console.WriteLine($"{childPath}  {child.GetType().Name}  {state}{(child.grayed ? " grayed" : "")}");
            ShowChildren(child as GComponent, childPath);
        }
    }

    static bool NameRepeats(GComponent com, string name)
    {
        // All children are counted, hidden ones too, so a hidden twin still switches a visible
        // child to its index.
        int count = 0;
        for (int i = 0; i < com.numChildren; i++)
        {
            if (com.GetChildAt(i).name == name)
            {
                count++;
            }
        }
        return count > 1;
    }

    static void ShowObject(Transform transform, string path)
    {
        // Returning here drops the whole subtree, so only objects whose every ancestor is active
        // are printed.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        foreach (SpriteRenderer sprite in transform.gameObject.GetComponents<SpriteRenderer>())
        {
            Console.WriteLine($"{path}  sprite {sprite.sprite?.name}");
        }
        foreach (TextMeshPro text in transform.gameObject.GetComponents<TextMeshPro>())
        {
            Console.WriteLine($"{path}  text {Quote(text.text)}");
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            ShowObject(child, path + "/" + child.name);
        }
    }

    /// <summary>
    /// Null or empty text prints nothing at all; newlines become spaces so each item stays on one
    /// line.
    /// </summary>
    static string Quote(string text) => string.IsNullOrEmpty(text) ? "" : "\"" + text.Replace("\n", " ") + "\"";
}
