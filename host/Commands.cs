// The typed commands a player gives the host: screen, click <path>, type <path> <text>, wait <seconds>, quit.
// A path is "<UIName>/<node path under the screen>", as `screen` prints it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

namespace Host
{
    /// <summary>
    /// Turns one typed line into a verb and its argument, then acts on the running game through
    /// StartScene and Pointer. Screen and FindNode share one path format, so every node path that
    /// Screen prints can be passed back to click or type.
    /// </summary>
    public class Commands
    {
        private readonly TextWriter _out;

        public Commands(TextWriter output)
        {
            _out = output;
        }

        /// <summary>Runs one command line; false on quit.</summary>
        public bool Run(string line)
        {
            // The verb ends at the first space and rest keeps everything after it unchanged. For
            // example, "  click Login/Ok" gives verb "click" and rest "Login/Ok".
            line = line.TrimStart();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line.Trim() : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1);
            switch (verb)
            {
                // A blank line does nothing and keeps the read loop going.
                case "":
                    return true;
                case "quit":
                    return false;
                case "screen":
                    _out.Write(Screen());
                    return true;
                case "wait":
                    // InvariantCulture makes "0.5" mean half a second in any locale. An empty or
                    // malformed number makes float.Parse throw out of Run.
                    StartScene.Run(float.Parse(rest.Trim(), CultureInfo.InvariantCulture));
                    return true;
                case "click":
                case "type":
                {
                    string path = rest, text = null;
                    if (verb == "type")
                    {
                        // Only the first space splits path from text, so the text may contain
                        // spaces. "type Login/Name Ann Lee" gives path "Login/Name" and text "Ann
                        // Lee". With no space, the text is empty.
                        int cut = rest.IndexOf(' ');
                        path = cut < 0 ? rest : rest.Substring(0, cut);
                        text = cut < 0 ? "" : rest.Substring(cut + 1);
                    }
                    // While the UI model reports its raycast blocker showing, a path is refused
                    // unless its first segment names one of StartScene.Roots.
                    if (Singleton<UIModel>.Instance.UIBlockRaycastShow && Array.IndexOf(StartScene.Roots, path.Split('/')[0]) < 0)
                    {
                        _out.WriteLine("blocked: the game's input blocker is up");
                        return true;
                    }
                    // FindNode returns null for a node that exists but is inactive, so both cases
                    // get the same message.
                    var node = FindNode(path);
                    if (node == null)
                    {
                        _out.WriteLine("no active node " + path);
                        return true;
                    }
                    if (verb == "click")
                        Pointer.Click(node);
                    else
                        Pointer.Type(node, text);
                    // 0.5 seconds is 15 frames at 30 per second, which lets the game react before
                    // the next command.
                    StartScene.Run(0.5f);
                    return true;
                }
                default:
                    _out.WriteLine("commands: screen | click <path> | type <path> <text> | wait <seconds> | quit");
                    return true;
            }
        }

        /// <summary>The active screens, top last, each with its active nodes that show a text or take a click
        /// (marked *); then the top layer's nodes (UITop: prompts, the broadcast column) and the scene objects' own
        /// popups (RedPacketManager's) where one is showing.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var view in ActiveViews())
            {
                sb.Append("== ").Append(view.UIName).Append('\n');
                // Walk lists the view's descendants, not the view root, so every printed path is
                // relative to the UIName heading.
                Walk(view.transform, "", sb);
            }
            var top = new StringBuilder();
            // The UITop canvas is walked into its own builder, so its heading appears only when at
            // least one node printed.
            Walk(Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.UITop).transform, "", top);
            if (top.Length > 0)
                sb.Append("== UITop\n").Append(top);
            foreach (var name in StartScene.Roots)
            {
                // A root that GameObject.Find can't return (destroyed or inactive) is skipped
                // without a heading.
                var root = GameObject.Find(name);
                var nodes = new StringBuilder();
                if (root != null)
                    Walk(root.transform, "", nodes);
                if (nodes.Length > 0)
                    sb.Append("== ").Append(name).Append('\n').Append(nodes);
            }
            return sb.ToString();
        }

        public static UIView[] ActiveViews()
        {
            // Views with no UIView or that are inactive in the hierarchy are dropped. Sorting by
            // sorting layer puts the top layer last, and OrderBy is stable, so views on the same
            // layer keep the model's order.
            return Singleton<UIModel>.Instance.ActiveUIViews
                .Where(s => s.UIView != null && s.UIView.gameObject.activeInHierarchy)
                .Select(s => s.UIView)
                .OrderBy(v => (int)v.SortingLayerType)
                .ToArray();
        }

        private static void Walk(Transform node, string path, StringBuilder sb)
        {
            for (int i = 0; i < node.childCount; i++)
            {
                var child = node.GetChild(i);
                // Skipping an inactive child also skips its whole subtree. Checking activeSelf is
                // enough because the recursion only descends through active parents.
                if (!child.gameObject.activeSelf)
                    continue;
                string childPath = (path.Length == 0 ? "" : path + "/") + NameOf(child);
                string text = TextOf(child.gameObject);
                bool clickable = child.GetComponent<IPointerClickHandler>() != null || child.GetComponent<Button>() != null
                    || child.GetComponent<InputField>() != null;
                // Nodes with neither text nor a click handler aren't printed but are still
                // descended into. Newlines are escaped so each node takes one output line.
                if (text != null || clickable)
                    sb.Append(clickable ? "  * " : "    ").Append(childPath)
                        .Append(text != null ? "  \"" + text.Replace("\n", "\\n") + "\"" : "").Append('\n');
                Walk(child, childPath, sb);
            }
        }

        /// <summary>A node's name in a path; where siblings share it, "name#n" (n from 1) picks the n-th.</summary>
        private static string NameOf(Transform node)
        {
            // n is the node's 1-based position among siblings with the same name, counting
            // inactive ones too. For three children named "Item", the second prints as "Item#2"; a
            // unique name stays bare.
            int n = 0, same = 0;
            for (int i = 0; i < node.parent.childCount; i++)
            {
                var sibling = node.parent.GetChild(i);
                if (sibling.name != node.name)
                    continue;
                same++;
                if (sibling == node)
                    n = same;
            }
            return same > 1 ? node.name + "#" + n : node.name;
        }

        private static Transform FindPath(Transform root, string path)
        {
            foreach (var part in path.Split('/'))
            {
                // A "#n" suffix is honoured only when # isn't the first character and n parses as
                // a positive int. "Item#2" looks for the second "Item"; "Item#0" and "#3" are
                // taken as whole names with n = 1.
                int hash = part.LastIndexOf('#'), n;
                string name = part;
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n) && n > 0)
                    name = part.Substring(0, hash);
                else
                    n = 1;
                Transform found = null;
                // Counting down includes inactive same-named children, matching how NameOf numbers
                // them.
                for (int i = 0; i < root.childCount && found == null; i++)
                    if (root.GetChild(i).name == name && --n == 0)
                        found = root.GetChild(i);
                // Any missing segment makes the whole path fail.
                if (found == null)
                    return null;
                root = found;
            }
            return root;
        }

        private static string TextOf(GameObject go)
        {
            // An InputField wins over Text and is reported even when empty, so empty fields still
            // print. An empty Text counts as no text.
            var input = go.GetComponent<InputField>();
            if (input != null)
                return input.text ?? "";
            var text = go.GetComponent<Text>();
            return text != null && !string.IsNullOrEmpty(text.text) ? text.text : null;
        }

        /// <summary>"<UIName>/<path>": the node under that active screen (or under that scene object).</summary>
        public static GameObject FindNode(string path)
        {
            int slash = path.IndexOf('/');
            string ui = slash < 0 ? path : path.Substring(0, slash);
            // The scene-object branch needs a slash after a Roots name. A bare root name falls
            // through to the view search.
            var sceneObject = Array.IndexOf(StartScene.Roots, ui) >= 0 && slash > 0 ? GameObject.Find(ui) : null;
            if (sceneObject != null)
            {
                var node = FindPath(sceneObject.transform, path.Substring(slash + 1));
                return node != null && node.gameObject.activeInHierarchy ? node.gameObject : null;
            }
            // Views are tried from the top layer down. If the topmost view with that UIName lacks
            // the node, lower ones with the same name are tried. A bare UIName returns the topmost
            // view's own object.
            foreach (var view in ActiveViews().Reverse())
            {
                if (view.UIName.ToString() != ui)
                    continue;
                if (slash < 0)
                    return view.gameObject;
                var t = FindPath(view.transform, path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }
    }
}
