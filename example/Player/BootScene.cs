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
    /// frames a second of game time, and the commands a player gives (click, type, wait, screen).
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
        /// from a root of the scene down through active children; null when there is none.
        /// </summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Trim().Trim('/').Split('/');
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null && t.name == parts[0])
                {
                    Transform found = Walk(t, parts, 1);
                    if (found != null)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }

        static Transform Walk(Transform t, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return t;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == parts[index] && c.gameObject.activeSelf)
                {
                    Transform found = Walk(c, parts, index + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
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
                    GameObject go = FindPath(rest);
                    if (go == null)
                    {
                        output.WriteLine("click: no active object at " + rest);
                        return true;
                    }
                    UICamera.Tap(go);
                    break;
                case "type":
                    if (!Type(rest, output))
                    {
                        return true;
                    }
                    break;
                default:
                    output.WriteLine("unknown command: " + command + " (click PATH, type PATH TEXT, wait SECONDS, screen, quit)");
                    return true;
            }
            Frame();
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
