using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Sirenix.OdinInspector;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a fresh process would and runs it through the example's scene.</summary>
static class Game
{
	/// <summary>A new, empty PlayerPrefs file, as on a first install.</summary>
	public static void Install() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());

	/// <summary>A launch: every static back to its initial value (PlayerPrefs stay in their file), then the scene.</summary>
	public static Scene Launch(string consentDialogState = null)
	{
		Environment.SetEnvironmentVariable("MAX_CONSENT_DIALOG_STATE", consentDialogState);
		foreach (Type type in new[] { typeof(Custom_GDPR), typeof(Host), typeof(Scene) }.SelectMany(t => t.Assembly.GetTypes()))
		{
			if (type.IsGenericTypeDefinition || type.Name.Contains('<')) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			if (type.TypeInitializer != null)
			{
				// Reflection's Invoke no longer re-runs an initializer that has run; a direct call does.
				DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
		return Scene.Build();
	}

	public static Scene FirstLaunch(string consentDialogState = null)
	{
		Install();
		return Launch(consentDialogState);
	}

	public static void Seconds(double seconds) => Host.Run((int)Math.Round(seconds * 30));

	/// <summary>Presses an Odin inspector button: calls the method that carries it.</summary>
	public static void Press(object target, string label) => target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
		.Single(m => m.GetCustomAttribute<ButtonAttribute>()?.Name == label).Invoke(target, null);

	public static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

	public static void Near(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0f, 0.01f);
}
