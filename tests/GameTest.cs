// The tests' base: each test starts a fresh player (no objects, no PlayerPrefs, the scripts' and
// plugins' static events and flags cleared), with the example's scenes, and reads what the screen
// (standard output) and the log (standard error) show.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter Screen = new StringWriter(), Log = new StringWriter();

	static GameTest()
	{
		Scenes.Register();
	}

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		foreach (Type t in typeof(ShopSystem).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(bool) || f.FieldType.IsEnum))
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Console.SetOut(Screen);
		Console.SetError(Log);
	}

	/// <summary>Runs host commands, as typed at the example's prompt.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Do(c);
	}

	protected void Load(string scene, int frames = 1)
	{
		Engine.Load(scene);
		Do("frames " + frames);
	}

	protected static GameObject Find(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static string Label(string name)
	{
		return Get<UILabel>(name).text;
	}

	protected int Count(string text, string where = null)
	{
		string s = where ?? Screen.ToString();
		return s.Split(new[] { text }, StringSplitOptions.None).Length - 1;
	}
}
