// The start: the host that does the engine player's part for the stand-in engine in stubs/. It
// builds the scenes (Scenes.cs), loads the first one and plays them from commands typed on
// standard input, one a line: call, key, frames and show (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Preferences are read from this file before the first scene loads, and written back only
	/// after standard input ends.
	/// </summary>
	public const string PrefsFile = "playerprefs.txt";
	/// <summary>
	/// Combined with DeclaredOnly in Member and Method, each type in the base chain is searched on
	/// its own, which is how private members of base classes are reached.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main(string[] args)
	{
		// Makes Convert's parsing and Text's printing use '.' as the decimal point on any machine,
		// so "1.5" always reads as one and a half.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		PlayerPrefs.Load(PrefsFile);
		// Arguments are joined with spaces, so `Scene 1` given as two arguments names the scene
		// "Scene 1".
		Engine.Load(args.Length > 0 ? string.Join(" ", args) : "StartScreen");
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
		// Reached only at end of input, so a run that ends any other way writes no preferences.
		PlayerPrefs.Save(PrefsFile);
	}

	public static void Do(string line)
	{
		// Runs of spaces act as one, so an argument to call cannot contain a space; show rejoins
		// its words into one object name.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		// For example, `call AndroidDialog Answer YES` gives object AndroidDialog, path Answer and
		// one argument YES. An unknown key name or a non-integer frame count makes Enum.Parse or
		// int.Parse throw, and Do does not catch it.
		if (w[0] == "call" && w.Length > 2) Call(w[1], w[2], w.Skip(3).ToArray());
		else if (w[0] == "key" && w.Length == 2) Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
		else if (w[0] == "frames" && w.Length == 2) for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
		else if (w[0] == "show" && w.Length == 1) ShowLabels();
		else if (w[0] == "show") ShowObject(string.Join(" ", w.Skip(1)));
		else Console.WriteLine("? " + line + "  (call <object> <method> [args...] | key <KeyCode> | frames <n> | show [object])");
	}

	// A tap: the method (a path such as Zoom.TryStart reaches into a member first) on the first of
	// the active object's components that has it, each argument converted to its parameter's type.
	static void Call(string objectName, string path, string[] args)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null) { Console.WriteLine("no active object " + objectName); return; }
		string[] steps = path.Split('.');
		foreach (Component c in go.GetComponents<Component>())
		{
			object target = c;
			// Every step but the last must be a field or property. A missing or null one leaves
			// target null, and the next component is tried.
			for (int i = 0; target != null && i < steps.Length - 1; i++) target = Member(target, steps[i]);
			MethodInfo m = target == null ? null : Method(target.GetType(), steps[steps.Length - 1], args.Length);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			// Only exceptions thrown inside the invoked method arrive wrapped in
			// TargetInvocationException and are logged. A failure in Convert throws out of Call.
			try { m.Invoke(target, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray()); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			// Returns even after a logged failure, so a later component with the same method is
			// never tried.
			return;
		}
		Console.WriteLine("no method " + path + " with " + args.Length + " arguments on " + objectName);
	}

	static object Member(object target, string name)
	{
		// Searches from the runtime type upward, checking a field before a property at each level,
		// so the most derived declaration of the name wins.
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
			PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
			if (p != null) return p.GetValue(target);
		}
		return null;
	}

	/// <summary>
	/// Matches on name and parameter count only. Among overloads with the same count, the first
	/// that GetMethods returns is taken.
	/// </summary>
	static MethodInfo Method(Type type, string name, int count)
	{
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(Members | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length == count) return m;
		return null;
	}

	static object Convert(string text, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Named(text);
			// A GameObject parameter gets the named object itself. A component parameter gets that
			// type's component on it, or null when the object or the component is missing.
			if (go == null || type == typeof(GameObject)) return go;
			return go.GetComponent(type);
		}
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// An object by name, an active one first: arguments and `show` may name inactive panels.
	static GameObject Named(string name)
	{
		// OrderBy on a bool puts false first, so active objects lead. The sort is stable, so among
		// same-named objects of equal activity, Engine.Objects order decides.
		return Engine.Objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
	}

	static void ShowLabels()
	{
		foreach (GameObject go in Engine.ActiveObjects)
			foreach (UILabel label in go.GetComponents<UILabel>())
				Console.WriteLine(go.name + ": " + label.text.Replace("\n", "\\n"));
	}

	static void ShowObject(string name)
	{
		GameObject go = Named(name);
		if (go == null) { Console.WriteLine("no object " + name); return; }
		Console.WriteLine(name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
			// Stops at the engine base classes, so only the public members declared by the
			// component's own classes are listed, most derived class first.
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					Console.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					Console.WriteLine("    " + p.Name + " = " + Text(p.GetValue(c)));
			}
		}
	}

	static string Text(object v)
	{
		// Unity's == counts a destroyed object as null, so a destroyed reference prints as null.
		if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
		// Dictionaries are tested before the IEnumerable case, which they also match. Values are
		// formatted through Text recursively.
		if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Text(d[k]))) + "}";
		if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
		return v == null ? "null" : System.Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
