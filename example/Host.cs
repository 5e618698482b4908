using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the player's part on the running game: presses what a player presses and shows the screen.
/// </summary>
public static class Host
{
	public const float SecondsPerLine = 5;

	/// <summary>
	/// One typed line: "wait SECONDS", "key KEYCODE" or "NAME [ARG]"; then a few seconds pass.
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		if (words.Length == 0)
		{
			return;
		}
		string arg = words.Length > 1 ? words[1] : null;
		if (words[0] == "wait")
		{
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			return;
		}
		if (words[0] == "key")
		{
			Engine.Hold(Enum.Parse<KeyCode>(arg));
		}
		else
		{
			Press(words[0], arg);
		}
		Engine.Run(SecondsPerLine);
	}

	/// <summary>
	/// An active button of that name is clicked; else the public method (or inspector button) of
	/// that name runs on an active script, else on GameManager.
	/// </summary>
	public static void Press(string name, string arg = null)
	{
		Button button = Engine.Roots.SelectMany(root => root.GetComponentsInChildren<Button>()).FirstOrDefault(b => b.name == name && b.enabled);
		if (button != null)
		{
			if (button.interactable)
			{
				button.onClick.Invoke();
			}
			else
			{
				Console.WriteLine(name + " is not interactable");
			}
			return;
		}
		object target = Engine.Roots.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).FirstOrDefault(script => Method(script, name, arg) != null);
		target = target ?? GameManager.Instance;
		MethodInfo method = Method(target, name, arg);
		if (method == null)
		{
			Console.WriteLine("Nothing here answers to " + name);
			return;
		}
		try
		{
			method.Invoke(target, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("Error: " + e.InnerException);
		}
	}

	static MethodInfo Method(object target, string name, string arg)
	{
		return target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
			.FirstOrDefault(m => m.Name == name && (m.IsPublic || m.IsDefined(typeof(ButtonAttribute))) && m.GetParameters().Length == (arg == null ? 0 : 1));
	}

	/// <summary>
	/// The active scene, then each active object with its text, button state and image fill.
	/// </summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
		foreach (GameObject root in Engine.Roots)
		{
			Describe(root.transform, "", screen);
		}
		return screen.ToString();
	}

	static void Describe(Transform item, string indent, StringBuilder screen)
	{
		if (!item.gameObject.activeSelf)
		{
			return;
		}
		screen.Append(indent + item.name);
		Text text = item.GetComponent<Text>();
		if (text && text.enabled)
		{
			screen.Append(" \"" + text.text + "\"");
		}
		Button button = item.GetComponent<Button>();
		if (button)
		{
			screen.Append(button.interactable ? " [button]" : " [button, not interactable]");
		}
		Image image = item.GetComponent<Image>();
		if (image && image.enabled)
		{
			screen.Append(" [image, fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]");
		}
		screen.Append('\n');
		for (int i = 0; i < item.childCount; i++)
		{
			Describe(item.GetChild(i), indent + "  ", screen);
		}
	}
}
