using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace PlayerHost
{
    /// <summary>
    /// The engine's part of the start: the boot scene that Main finds by name, the frame loop at 30
    /// frames a second of game time, and the commands a player gives (click, type, press, release,
    /// drag, key, wait, screen).
    /// </summary>
    public static class BootScene
    {
        public const int FramesPerSecond = 30;

        /// <summary>
        /// Makes the boot scene: GUIRoot (NGUI's UIRoot) with its GUICamera child (a Camera and
        /// NGUI's event camera), and Main on a GameObject of its own, as the boot level holds them.
        /// </summary>
        public static global::Main Build()
        {
            GameObject guiRoot = new GameObject("GUIRoot");
            guiRoot.AddComponent<UIRoot>();
            GameObject guiCamera = new GameObject("GUICamera");
            guiCamera.transform.parent = guiRoot.transform;
            Camera camera = guiCamera.AddComponent<Camera>();
            camera.orthographic = true;
            guiCamera.AddComponent<UICamera>();

            GameObject main = new GameObject("Main");
            return main.AddComponent<global::Main>();
        }

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Frame()
        {
            EngineLoop.Frame(1f / FramesPerSecond);
        }

        /// <summary>
        /// Real time let pass after each frame of a wait, so that what other threads bring (the
        /// socket's replies) arrives between frames, as it does while the engine draws a frame.
        /// </summary>
        public const int RealMillisecondsPerFrame = 5;

        /// <summary>Runs frames for that many seconds of game time (stops early when the game quits).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds * FramesPerSecond);
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Frame();
                Thread.Sleep(RealMillisecondsPerFrame);
            }
        }

        /// <summary>
        /// The active GameObject at a path as UIScreen prints it ("GUIRoot/UI_LOGIN_FIRST/loginBtn"),
        /// from a root of the scene down through active children; null when there is none. A part
        /// "NAME[k]" is the k-th further active sibling named NAME (UIScreen.NameOf); a plain NAME is
        /// the first of that name that holds the rest of the path.
        /// </summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Trim().Trim('/').Split('/');
            List<Transform> roots = new List<Transform>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null)
                {
                    roots.Add(t);
                }
            }
            Transform found = Walk(roots, parts, 0);
            return found != null ? found.gameObject : null;
        }

        static Transform Walk(List<Transform> candidates, string[] parts, int index)
        {
            foreach (Transform c in Named(candidates, parts[index]))
            {
                if (index + 1 == parts.Length)
                {
                    return c;
                }
                List<Transform> children = new List<Transform>();
                for (int i = 0; i < c.childCount; i++)
                {
                    children.Add(c.GetChild(i));
                }
                Transform found = Walk(children, parts, index + 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // the active objects among candidates that a path part names, in order: a plain NAME names
        // each of that name, "NAME[k]" the one that UIScreen.NameOf prints so
        static List<Transform> Named(List<Transform> candidates, string part)
        {
            return candidates.FindAll(c => c.gameObject.activeSelf
                && (c.name == part || (part.StartsWith(c.name + "[") && UIScreen.NameOf(c) == part)));
        }

        /// <summary>
        /// Runs one command line; false for quit. Every other command is followed by one frame, so
        /// that what it set off (a shown screen, a started component) has run.
        /// </summary>
        public static bool Execute(string line, TextWriter output)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            output.WriteLine("> " + line);
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "quit":
                    return false;
                case "screen":
                    output.Write(UIScreen.Describe());
                    return true;
                case "wait":
                    float seconds;
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        output.WriteLine("wait: not a number of seconds: " + rest);
                        return true;
                    }
                    Wait(seconds);
                    return true;
                case "click":
                case "press":
                case "release":
                    GameObject go = FindPath(rest);
                    if (go == null)
                    {
                        output.WriteLine(command + ": no active object at " + rest);
                        return true;
                    }
                    if (command == "release")
                    {
                        if (UICamera.pressedObject == null)
                        {
                            output.WriteLine("release: nothing is held");
                            return true;
                        }
                        UICamera.Release(go);
                    }
                    else if (command == "click" ? !UICamera.Tap(go) : !UICamera.Press(go))
                    {
                        output.WriteLine(command + ": the collider at " + rest + " is off, the tap misses it");
                    }
                    break;
                case "drag":
                    if (!Drag(rest, output))
                    {
                        return true;
                    }
                    break;
                case "key":
                    if (!Keys(rest, output))
                    {
                        return true;
                    }
                    break;
                case "type":
                    if (!Type(rest, output))
                    {
                        return true;
                    }
                    break;
                default:
                    output.WriteLine("unknown command: " + command + " (click PATH, type PATH TEXT, press PATH, release PATH, drag PATH DX DY, key KEYS, wait SECONDS, screen, quit)");
                    return true;
            }
            Frame();
            return true;
        }

        /// <summary>Frames over which a drag's move is spread, as a finger moves.</summary>
        public const int DragFrames = 6;

        // "PATH DX DY": the finger goes down on PATH (unless it is held there) and moves DX, DY
        // pixels (x right, y up) over DragFrames frames; it stays down until `release`.
        static bool Drag(string rest, TextWriter output)
        {
            string[] words = rest.Split(' ');
            float dx = 0f, dy = 0f;
            GameObject go = words.Length < 3 ? null : FindPath(string.Join(" ", words, 0, words.Length - 2));
            if (words.Length < 3
                || !float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
            {
                output.WriteLine("drag: not PATH DX DY: " + rest);
                return false;
            }
            if (go == null)
            {
                output.WriteLine("drag: no active object at " + rest);
                return false;
            }
            if (UICamera.pressedObject != go && !UICamera.Press(go))
            {
                output.WriteLine("drag: the collider at " + rest + " is off, the tap misses it");
                return false;
            }
            for (int i = 0; i < DragFrames; i++)
            {
                Frame();
                UICamera.Move(new Vector2(dx, dy) / DragFrames);
            }
            return true;
        }

        // "KEYS": key names joined by '+' (KeyCode names; Alt, Ctrl and Shift for the left ones),
        // held together for one frame, then let go.
        static bool Keys(string rest, TextWriter output)
        {
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string name in rest.Split('+'))
            {
                string n = name.Trim();
                n = n == "Alt" ? "LeftAlt" : n == "Ctrl" ? "LeftControl" : n == "Shift" ? "LeftShift" : n;
                KeyCode key;
                if (!Enum.TryParse(n, true, out key) || int.TryParse(n, out _))
                {
                    output.WriteLine("key: no key " + name + " (KeyCode names joined by +, e.g. Alt+Period)");
                    return false;
                }
                keys.Add(key);
            }
            keys.ForEach(k => Input.SetKey(k, true));
            Frame();
            keys.ForEach(k => Input.SetKey(k, false));
            return true;
        }

        // "PATH TEXT": paths may hold spaces, so the path is the shortest start of the line that
        // names an active object with a UIInput.
        static bool Type(string rest, TextWriter output)
        {
            for (int i = rest.IndexOf(' '); i >= 0; i = rest.IndexOf(' ', i + 1))
            {
                GameObject go = FindPath(rest.Substring(0, i));
                UIInput input = go != null ? go.GetComponent<UIInput>() : null;
                if (input != null)
                {
                    input.value = rest.Substring(i + 1);
                    input.Submit();
                    return true;
                }
            }
            output.WriteLine("type: no active UIInput at the start of " + rest);
            return false;
        }
    }
}
