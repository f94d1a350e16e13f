/*
 * Parses one typed command line and acts on the scene's UI: finding objects by hierarchy path,
 * faking pointer events, setting input fields and toggles, or forwarding keys, waits and pause to
 * Host. After most commands Host.Step runs one update. The exceptions are wait, show, quit and
 * unknown words, which return before it. Show walks objects under a path or under every scene root
 * and writes their visible Text and sprite names to the given writer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    // The typed commands of the host: clicks, pointer, typing, keys, time, pause and what the screen shows.
    public static class Commands
    {
        public static void Execute(string line, TextWriter output)
        {
            // Empty entries are dropped, so runs of spaces count as one separator and a blank line
            // does nothing.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            // The second word is the object path, so a path containing a space cannot be
            // addressed.
            string path = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "click": Click(path, PointerEventData.InputButton.Left); break;
                case "rclick": Click(path, PointerEventData.InputButton.Right); break;
                case "enter": Find(path)?.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(Pointer(PointerEventData.InputButton.Left)); break;
                case "exit": Find(path)?.GetComponent<IPointerExitHandler>()?.OnPointerExit(Pointer(PointerEventData.InputButton.Left)); break;
                case "type":
                    InputField field = Find(path)?.GetComponent<InputField>();
                    // Words after the path are rejoined with single spaces, so "type Form/name
                    // hello  world" sets "hello world".
                    if (field != null) field.text = string.Join(" ", words.Skip(2));
                    break;
                case "toggle":
                    Toggle toggle = Find(path)?.GetComponent<Toggle>();
                    if (toggle != null) toggle.isOn = !toggle.isOn;
                    break;
                case "key":
                    // Key names are parsed case-insensitively; an unknown name makes Enum.Parse
                    // throw before any key is held.
                    Host.HoldKeys(words.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray());
                    break;
                // A missing or non-numeric duration throws from float.Parse; the invariant culture
                // keeps "0.5" meaning a half everywhere.
                case "wait": Host.Run(float.Parse(path, CultureInfo.InvariantCulture)); return;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Focus(true); break;
                case "show": Show(path, output); return;
                case "quit": Application.Quit(); return;
                default: output.WriteLine("unknown command: " + words[0]); return;
            }
            // Runs once for every command that did not return above, so the action's effects show
            // before the next line.
            Host.Step();
        }

        static GameObject Find(string path)
        {
            // GameObject.Find sees active objects only, so a hidden target is logged as not found.
            GameObject found = path == null ? null : GameObject.Find(path);
            if (found == null)
            {
                Debug.Log("not found: " + path);
            }
            return found;
        }

        static PointerEventData Pointer(PointerEventData.InputButton button)
        {
            // Each call makes a fresh event, so every handler gets its own.
            return new PointerEventData(EventSystem.current) { button = button };
        }

        // a left click on a Button invokes onClick; else the object's pointer-click handlers get the click
        static void Click(string path, PointerEventData.InputButton button)
        {
            GameObject target = Find(path);
            if (target == null)
            {
                return;
            }
            // Every click handler on the object receives the event, each with a new
            // PointerEventData.
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(Pointer(button));
            }
        }

        // prints the active Texts (and the Images' sprite names) under path, or under every root
        static void Show(string path, TextWriter output)
        {
            // A path that is not found yields a null root, which the filter below skips.
            GameObject[] roots = path != null ? new[] { Find(path) } : SceneRoots();
            foreach (GameObject root in roots.Where(r => r != null))
            {
                // This also visits the root itself; inactive children are left out.
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    Text text = t.GetComponent<Text>();
                    if (text != null && text.enabled && text.text != "")
                    {
                        output.WriteLine(PathOf(t) + ": " + text.text);
                    }
                    Image image = t.GetComponent<Image>();
                    if (image != null && image.enabled && image.sprite != null)
                    {
                        output.WriteLine(PathOf(t) + " [" + image.sprite.name + "]");
                    }
                }
            }
        }

        static GameObject[] SceneRoots()
        {
            // FindObjectsOfType returns active objects; the ones without a parent are the scene's
            // roots.
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToArray();
        }

        public static string PathOf(Transform t)
        {
            // Recurses up to the root, e.g. "b" under "a" under "Canvas" gives "Canvas/a/b".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
