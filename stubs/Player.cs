// Stand-in for the screen, mouse and keyboard: runs the frames and reads typed commands, one a
// line, printing what each did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Player
    {
        private const float FrameTime = 0.1f;

        /// <summary>One frame over every root: time, tweens, then Start and Update messages.</summary>
        public void Frame(float dt)
        {
            // Time comes from the step passed in: 0.1 s per frame under wait, and none on
            // Frame(0). In Unity it is measured from real time.
            Time.deltaTime = dt;
            Time.time += dt;
            DOTween.Update(dt);
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                UpdateNode(root);
            }
        }

        private static void UpdateNode(GameObject go)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && go.activeInHierarchy)
                {
                    if (!mb.started)
                    {
                        mb.started = true;
                        // Start is sent once, in the same frame as the first Update, and only once
                        // the object is active in the hierarchy.
                        Behaviour.SendMessage(mb, "Start");
                    }
                    Behaviour.SendMessage(mb, "Update");
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                UpdateNode(go.transform.GetChild(i).gameObject);
            }
        }

        public void Run(TextReader reader, TextWriter writer)
        {
            Frame(0);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                writer.WriteLine("> " + line);
                try
                {
                    writer.WriteLine(Command(line, writer));
                }
                catch (Exception e)
                {
                    writer.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
                Frame(0);
            }
        }

        /// <summary>Carries out one typed command and says what it did.</summary>
        public string Command(string line, TextWriter writer)
        {
            string[] parts = line.Split(' ', 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "call":
                    return Call(rest);
                case "click":
                    return Click(rest);
                case "type":
                case "toggle":
                    {
                        string[] words = SplitPath(rest);
                        GameObject go = FindPath(words[0]);
                        if (go == null || !go.activeInHierarchy)
                        {
                            return "nothing shown at " + words[0];
                        }
                        if (parts[0] == "type")
                        {
                            ((InputField)go.Peek(typeof(InputField))).text = words[1];
                            return "typed into " + words[0];
                        }
                        ((Toggle)go.Peek(typeof(Toggle))).isOn = words[1] == "on";
                        return "toggled " + words[0] + " " + (words[1] == "on" ? "on" : "off");
                    }
                case "wait":
                    {
                        float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                        // Time advances in whole 0.1 s frames, so 0.25 rounds to 2 frames.
                        int frames = (int)Math.Round(seconds / FrameTime);
                        for (int i = 0; i < frames; i++)
                        {
                            Frame(FrameTime);
                        }
                        return "waited " + rest + " s";
                    }
                case "show":
                    foreach (GameObject root in GameObject.roots)
                    {
                        Show(root, root.name, writer);
                    }
                    return "--";
                default:
                    return "commands: call, click, type, toggle, wait, show";
            }
        }

        /// <summary>A path may hold spaces ("Scroll View"): the last word is the value.</summary>
        private static string[] SplitPath(string rest)
        {
            if (FindPath(rest) != null)
            {
                return new[] { rest, string.Empty };
            }
            int cut = rest.LastIndexOf(' ');
            while (cut > 0 && FindPath(rest.Substring(0, cut)) == null)
            {
                cut = rest.LastIndexOf(' ', cut - 1);
            }
            return cut > 0 ? new[] { rest.Substring(0, cut), rest.Substring(cut + 1) } : new[] { rest, string.Empty };
        }

        private static GameObject FindPath(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject root in GameObject.roots)
            {
                if (root.name != names[0])
                {
                    continue;
                }
                Transform node = root.transform;
                for (int i = 1; i < names.Length && node != null; i++)
                {
                    node = node.FindChild(names[i]);
                }
                if (node != null)
                {
                    return node.gameObject;
                }
            }
            return null;
        }

        private static string Click(string path)
        {
            GameObject go = FindPath(path);
            Button btn = go == null ? null : (Button)go.Peek(typeof(Button));
            if (btn == null || !go.activeInHierarchy)
            {
                return "no button shown at " + path;
            }
            if (!btn.interactable)
            {
                return "not interactable: ignored";
            }
            // Before invoking onClick, the clicked object is made the selected one, so handlers
            // that read EventSystem.current.currentSelectedGameObject can find which button was
            // pressed.
            EventSystem.current.currentSelectedGameObject = go;
            btn.onClick.Invoke();
            return "clicked " + path;
        }

        private static string Call(string rest)
        {
            string[] words = rest.Split(' ', 3);
            if (words.Length < 2)
            {
                return "call <Component> <Method> [arg]";
            }
            Component target = null;
            foreach (GameObject root in GameObject.roots)
            {
                target = target ?? FindComponent(root, words[0]);
            }
            if (target == null)
            {
                return "no component " + words[0];
            }
            int argc = words.Length > 2 ? 1 : 0;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != words[1] || ps.Length != argc)
                {
                    continue;
                }
                object[] args = new object[argc];
                if (argc == 1)
                {
                    int number;
                    bool isInt = int.TryParse(words[2], out number);
                    System.Type type = ps[0].ParameterType;
                    if ((type == typeof(int) || type.IsEnum) && !isInt)
                    {
                        continue;
                    }
                    // An enum or int parameter accepts only a whole number, and methods whose
                    // parameter fails to parse are skipped. Any other type receives the text as
                    // typed.
                    args[0] = type.IsEnum ? System.Enum.ToObject(type, number) : type == typeof(int) ? number : words[2];
                }
                try
                {
                    m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return "called " + words[0] + "." + words[1];
            }
            return "no method " + words[1] + " with " + argc + " argument(s)";
        }

        private static Component FindComponent(GameObject go, string typeName)
        {
            foreach (Component c in go.components)
            {
                if (c.GetType().Name == typeName)
                {
                    return c;
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Component c = FindComponent(go.transform.GetChild(i).gameObject, typeName);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        private static void Show(GameObject go, string path, TextWriter writer)
        {
            if (!go.activeSelf)
            {
                return;
            }
            Button btn = (Button)(go.Peek(typeof(Button)) ?? go.transform.parent?.gameObject.Peek(typeof(Button)));
            string mark = btn != null && !btn.interactable ? "  [disabled]" : string.Empty;
            bool shown = false;
            foreach (Component c in go.components)
            {
                string content = c is Text t ? t.text + (t.color.g == 0 ? "  {red}" : string.Empty) : c is InputField f ? "[" + f.text + "]" : c is Toggle g ? (g.isOn ? "(on)" : "(off)") : c is Button && go.transform.FindChild("Text") == null ? "<button>" : null;
                if (content != null)
                {
                    writer.WriteLine(path + ": " + content.Replace("\n", " | ") + mark);
                    shown = true;
                }
            }
            if (!shown && go.transform.childCount == 0)
            {
                writer.WriteLine(path);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                Show(child, path + "/" + child.name, writer);
            }
        }
    }
}
