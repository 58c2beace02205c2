using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean game, as a fresh install started by the start.</summary>
public static class TestGame
{
	/// <summary>
	/// Resets the engine, points the save folder at a new empty one, puts every static of the game back
	/// to its first value (cleared, then its type initializer run again), and runs the start's setup.
	/// </summary>
	public static void Fresh()
	{
		Engine.Reset();
		string folder = Path.Combine(Path.GetTempPath(), "wordbattle-tests", Guid.NewGuid().ToString("N"));
		Application.SetPersistentDataPath(folder);
		foreach (Type type in typeof(PersistentData).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null)
				RunAgain(type.TypeInitializer);
		}
		Startup.Init();
	}

	/// <summary>Calls a type initializer that has run already (reflection's Invoke would not run it twice).</summary>
	static void RunAgain(ConstructorInfo initializer)
	{
		DynamicMethod call = new DynamicMethod("RunAgain", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator il = call.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		call.Invoke(null, null);
	}

	/// <summary>Loads the scene as the start does and runs its first frame (Start).</summary>
	public static void Load(string scene)
	{
		Engine.LoadLevelNow(scene);
		Engine.Frame();
	}
}
