// The Unity player stand-in: installs the build's StreamingAssets, loads the scene, runs frames and
// takes typed commands that stand for taps (see README.md).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Start();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!Run(line) || Engine.QuitRequested) break;
            }
            Quit();
            return 0;
        }

        /// <summary>Installs, then loads the scene and runs its first frame.</summary>
        public static void Start()
        {
            Install.Run();
            Engine.Reset();
            Scene.Load();
            Engine.Step();
        }

        /// <summary>The end of the app: OnApplicationQuit, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Runs one command; false on quit.</summary>
        public static bool Run(string line)
        {
            var words = Split(line);
            if (words.Count == 0 || words[0].StartsWith("#")) return true;
            try
            {
                switch (words[0])
                {
                    case "wait":
                        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "call":
                        Call(words[1], words[2], words.Skip(3).ToArray());
                        break;
                    case "show":
                        Console.Write(Show(words.Count > 1 ? words[1] : null));
                        break;
                    case "key":
                        foreach (var key in words.Skip(1)) Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
                        Engine.Step();
                        break;
                    case "press":
                        GUI.Press(line.Trim().Substring(5).Trim());
                        Engine.Step();
                        Engine.Step();
                        break;
                    case "tap":
                        Input.Tap();
                        if (words.Count > 1) PointerDown(words[1]);
                        Engine.Step();
                        break;
                    case "type":
                        // Into the selected input field, as typed on its keyboard; else IMGUI's.
                        var text = line.Trim().Substring(4).Trim();
                        var selected = UnityEngine.EventSystems.EventSystem.current == null ? null : UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                        var field = selected != null && selected.activeInHierarchy ? selected.GetComponent<InputField>() : null;
                        if (field != null) field.text = text;
                        else GUI.Type(text);
                        Engine.Step();
                        Engine.Step();
                        break;
                    case "pause":
                    case "resume":
                        Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                        Engine.Step();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
            }
            return true;
        }

        private static List<string> Split(string line)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) words.Add(sb.ToString());
                    sb.Clear();
                    any = false;
                    continue;
                }
                sb.Append(ch);
                any = true;
            }
            if (any) words.Add(sb.ToString());
            return words;
        }

        /// <summary>
        /// A tap on a button wired to METHOD: calls it on the component of the object at PATH that has it. A
        /// scene's button may be wired to a private method too, which Unity calls all the same.
        /// </summary>
        public static object Call(string path, string method, params string[] args)
        {
            var go = Find(path);
            if (go == null) throw new ArgumentException("no active object at " + path);
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
                if (m == null) continue;
                var parameters = m.GetParameters();
                var values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
                }
                return m.Invoke(c, values);
            }
            throw new ArgumentException("no component of " + path + " has a method " + method + " taking " + args.Length + " arguments");
        }

        /// <summary>
        /// The EventSystem's pointer-down for the touch landing on the object at PATH: its EventTrigger
        /// PointerDown entries and IPointerDownHandler components get the touch's pointer.
        /// </summary>
        private static void PointerDown(string path)
        {
            var go = Find(path);
            if (go == null) throw new ArgumentException("no active object at " + path);
            var touch = Input.GetTouch(0);
            var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current)
            {
                pointerId = touch.fingerId, position = touch.position, pressPosition = touch.position, pointerPress = go
            };
            // Unlike Unity's EventSystem, no raycast picks the object and the event is not passed
            // up to its parents: only the components on the object at PATH get the pointer-down,
            // even if something covers it.
            foreach (var trigger in go.GetComponents<UnityEngine.EventSystems.EventTrigger>())
            {
                foreach (var entry in trigger.triggers.Where(e => e.eventID == UnityEngine.EventSystems.EventTriggerType.PointerDown)) entry.callback.Invoke(data);
            }
            foreach (var handler in go.GetComponents<MonoBehaviour>().OfType<UnityEngine.EventSystems.IPointerDownHandler>()) handler.OnPointerDown(data);
        }

        /// <summary>
        /// The active object at a path of names from a root; "Name#N" picks the Nth active child of
        /// that name (from 1), for rows of a list that share a name.
        /// </summary>
        public static GameObject Find(string path)
        {
            Transform found = null;
            foreach (var part in path.Trim('/').Split('/'))
            {
                var hash = part.LastIndexOf('#');
                var index = 1;
                var name = part;
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index)) name = part.Substring(0, hash);
                else index = 1;
                var candidates = found == null ? Engine.Roots().Select(r => r.transform) : found.Cast<Transform>();
                found = candidates.Where(t => t.gameObject.name == name && t.gameObject.activeInHierarchy).Skip(index - 1).FirstOrDefault();
                if (found == null) return null;
            }
            return found == null ? null : found.gameObject;
        }

        private static object Convert(string value, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (value == "null" && !type.IsValueType) return null;
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        /// <summary>The active subtree below PATH (all roots when none): names, texts, buttons (disabled ones marked), sprites, IMGUI labels.</summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path == null)
            {
                foreach (var r in Engine.Roots().Where(r => r.activeInHierarchy)) Show(r.transform, 0, sb);
                return sb.ToString();
            }
            var go = Find(path);
            if (go == null) return "no active object at " + path + Environment.NewLine;
            Show(go.transform, 0, sb);
            return sb.ToString();
        }

        private static void Show(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(t.gameObject.name);
            foreach (var c in t.GetComponents<UnityEngine.Component>())
            {
                var text = c as Text;
                if (text != null) sb.Append("  text=\"").Append(text.text).Append('"');
                var button = c as Button;
                if (button != null) sb.Append("  button").Append(!button.enabled ? "(disabled)" : button.interactable ? "" : "(not interactable)");
                var image = c as Image;
                if (image != null && image.sprite != null) sb.Append("  sprite=").Append(image.sprite.name);
                var mb = c as MonoBehaviour;
                if (mb != null) foreach (var label in GUI.LabelsOf(mb)) sb.Append("  label=\"").Append(label).Append('"');
            }
            sb.AppendLine();
            foreach (Transform child in t) Show(child, depth + 1, sb);
        }
    }
}
