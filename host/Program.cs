// The host example: plays Unity's part. Starts the Preload scene, steps frames, and reads a user's
// or the system's acts from standard input, one a line:
//   wait SECONDS | click PATH | focus | screen | quit
using System;
using System.Globalization;
using System.Text;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float FRAME = 1f / 30;

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Register();
        SceneManager.LoadScene(ScenceName.Preload);
        Engine.Run(1f, FRAME);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "wait":
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture), FRAME);
                    break;
                case "click":
                    GObject obj = Find(arg);
                    if (obj == null) Console.WriteLine("no such object: " + arg);
                    else Tap(obj);
                    Engine.Run(FRAME, FRAME);
                    break;
                case "focus":
                    Engine.Broadcast("OnApplicationPause", true);
                    Engine.Broadcast("OnApplicationFocus", false);
                    Engine.Broadcast("OnApplicationPause", false);
                    Engine.Broadcast("OnApplicationFocus", true);
                    Engine.Run(FRAME, FRAME);
                    break;
                case "screen":
                    Print(GRoot.inst, 0);
                    break;
                case "quit":
                    Engine.Broadcast("OnApplicationQuit", null);
                    return;
                default:
                    Console.WriteLine("commands: wait SECONDS | click PATH | focus | screen | quit");
                    break;
            }
        }
        Engine.Broadcast("OnApplicationQuit", null);
    }

    /// <summary>
    /// A finger's tap at the object's centre: touch begin, touch end and click on the innermost
    /// visible, touchable object there, bubbling up.
    /// </summary>
    static void Tap(GObject obj)
    {
        Vector2 pt = obj.LocalToGlobal(new Vector2(obj.width / 2, obj.height / 2));
        Stage.inst.touchPosition = pt;
        GObject hit = HitTest(obj, pt);
        hit.onTouchBegin.BubbleCall();
        hit.onTouchEnd.BubbleCall();
        hit.onClick.BubbleCall();
    }

    /// <summary>
    /// The topmost visible, touchable child holding the point, followed down; else the object itself.
    /// </summary>
    static GObject HitTest(GObject obj, Vector2 pt)
    {
        GComponent com = obj as GComponent;
        for (int i = com == null ? -1 : com.numChildren - 1; i >= 0; i--)
        {
            GObject child = com.GetChildAt(i);
            Vector2 local = child.GlobalToLocal(pt);
            if (child.visible && child.touchable && local.x >= 0 && local.y >= 0 && local.x < child.width && local.y < child.height)
                return HitTest(child, pt);
        }
        return obj;
    }

    /// <summary>
    /// Child names from GRoot joined by '/'; a number picks a list item by its index. Only visible
    /// objects are found, as a player sees them.
    /// </summary>
    public static GObject Find(string path)
    {
        GObject cur = GRoot.inst;
        foreach (string name in path.Split('/'))
        {
            GComponent com = cur as GComponent;
            if (com == null) return null;
            int idx;
            if (com is GList && int.TryParse(name, out idx))
                cur = idx < com.numChildren ? com.GetChildAt(idx) : null;
            else
                cur = FindChild(com, name);
            if (cur == null || !cur.visible) return null;
        }
        return cur;
    }

    static GObject FindChild(GComponent com, string name)
    {
        for (int i = com.numChildren - 1; i >= 0; i--)
        {
            GObject child = com.GetChildAt(i);
            if (child.name == name && child.visible) return child;
        }
        return null;
    }

    static void Print(GObject obj, int depth)
    {
        if (!obj.visible) return;
        var sb = new StringBuilder(new string(' ', depth * 2));
        GComponent parent = obj.parent;
        sb.Append(parent is GList ? parent.GetChildIndex(obj).ToString() : obj.name);
        sb.Append(" (").Append(obj.GetType().Name).Append(')');
        if (!string.IsNullOrEmpty(obj.text)) sb.Append(" text=\"").Append(obj.text.Replace("\n", "\\n")).Append('"');
        if (!string.IsNullOrEmpty(obj.icon)) sb.Append(" icon=").Append(obj.icon);
        if (obj is GButton && ((GButton)obj).selected) sb.Append(" selected");
        GComponent com = obj as GComponent;
        if (com != null)
            foreach (Controller c in com.Controllers)
                sb.Append(' ').Append(c.name).Append('=').Append(c.selectedIndex).Append('/').Append(c.pageCount);
        Console.WriteLine(sb.ToString());
        if (com == null) return;
        for (int i = 0; i < com.numChildren; i++)
            Print(com.GetChildAt(i), depth + 1);
    }
}
