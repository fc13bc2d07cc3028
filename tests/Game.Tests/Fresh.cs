// Test helper: a fresh start of the game as a new run of the host gives it: the engine stand-in reset, the
// game's static fields back to the values they had before the first test, and a save folder (a new empty
// one unless given).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Fresh
{
	static List<KeyValuePair<FieldInfo, object>> initial;

	public static string Game(string saveFolder = null)
	{
		saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(ObjBase).Assembly.GetTypes())
			{
				if ((t.Namespace ?? "").StartsWith("UnityEngine") || t.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		Engine.Reset();   // the last test's objects go first: their OnDestroy (SCENE saves ACCOUNT) must not refill the fields reset below
		foreach (KeyValuePair<FieldInfo, object> v in initial) v.Key.SetValue(null, v.Value);
		GameHost.Setup(saveFolder);
		return saveFolder;
	}
}
