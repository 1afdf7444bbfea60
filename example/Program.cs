// The host's part, which the engine plays in the real game: registers the two scenes, loads
// "menu", then runs the typed commands of standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load("menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + line + ": " + (e is TargetInvocationException ? e.InnerException.Message : e.Message));
            }
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string[] w, string line)
    {
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0; i--) Host.Step();
                break;
            case "load":
                Application.LoadLevel(w[1]);
                Host.Step();
                break;
            case "joy":
                Active("GameManager").GetComponent<GameManager>().SetJoy(new Vector2(Number(w[1]), Number(w[2])));
                break;
            case "click":
                Click(Active(w[1]), w[2], w.Length > 3 ? w[3] : null);
                Host.Step();
                break;
            case "tap":
                Host.Tap(new Vector3(Number(w[1]), Number(w[2]), 0));
                Host.Step();
                break;
            case "gui":
                Host.PressGui(line.Substring(4).Trim());
                Host.Step();
                break;
            case "show":
                Show(w[1]);
                break;
            case "prefs":
                foreach (var p in Host.Prefs) Console.WriteLine(p.Key + " = " + p.Value);
                break;
            default:
                Console.WriteLine("error: unknown command " + w[0]);
                break;
        }
    }

    static GameObject Active(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) throw new ArgumentException("no active object " + name);
        return g;
    }

    /// <summary>Calls the public method on the component that has it, as a UI button does.</summary>
    static void Click(GameObject g, string method, string arg)
    {
        foreach (Component c in g.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
                m.Invoke(c, arg == null ? new object[0] : new[] { Argument(ps[0].ParameterType, arg) });
                return;
            }
        }
        throw new ArgumentException("no method " + method + " on " + g.name);
    }

    static object Argument(Type type, string arg)
    {
        if (type == typeof(GameObject)) return Active(arg);
        if (typeof(Component).IsAssignableFrom(type))
        {
            foreach (Component c in Active(arg).GetComponents<Component>())
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            throw new ArgumentException("no " + type.Name + " on " + arg);
        }
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>NAME, or a path PARENT/CHILD: the object named PARENT, inactive ones too, then its child.</summary>
    static void Show(string path)
    {
        string[] names = path.Split('/');
        GameObject g = Host.FindAny(names[0]);
        for (int i = 1; i < names.Length && g != null; i++)
        {
            Transform child = g.transform.Find(names[i]);
            g = child == null ? null : child.gameObject;
        }
        if (g == null) throw new ArgumentException("no object " + path);
        Console.WriteLine(g.name + ": position " + g.transform.position + ", rotation " + g.transform.rotation.eulerAngles + ", active " + g.activeInHierarchy);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c.GetType() == typeof(Transform)) continue;
            Type t = c.GetType();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Console.WriteLine(t.Name + "." + f.Name + " = " + Format(f.GetValue(c)));
            }
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0) Console.WriteLine(t.Name + "." + p.Name + " = " + Format(p.GetValue(c)));
            }
        }
    }

    static string Format(object v)
    {
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v == null) return "null";
        if (v is Array a)
        {
            string[] items = new string[a.Length];
            for (int i = 0; i < a.Length; i++) items[i] = Format(a.GetValue(i));
            return "[" + string.Join(", ", items) + "]";
        }
        Type t = v.GetType();
        if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace != "UnityEngine")
        {
            FieldInfo[] fs = t.GetFields();
            string[] items = new string[fs.Length];
            for (int i = 0; i < fs.Length; i++) items[i] = fs[i].Name + " " + Format(fs[i].GetValue(v));
            return "{" + string.Join(", ", items) + "}";
        }
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
