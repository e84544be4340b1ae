using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, an empty PlayerPrefs file and the game's statics as
/// they were when the process began.
/// </summary>
public abstract class GameTest
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(GeneralScript).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	protected GameTest()
	{
		foreach (var s in statics) s.Key.SetValue(null, s.Value);
		File.Delete(PlayerPrefs.FileName);
		Engine.Reset();
	}

	protected static void Run(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static bool Logged(string line) { return Engine.Log.Contains(line); }
}
