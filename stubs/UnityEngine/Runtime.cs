// Stand-in for the Unity engine's runtime services (not the engine): time, input, the device,
// sound, animation, particles, cameras, assets, JSON and the inspector attributes. What stands for
// a device (a URL opened, a vibration, a sound, an animation) prints one line saying so.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.held.Contains(key);
		}

		/// <summary>True only in the first frame of a hold.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
		}
	}

	public enum RuntimePlatform
	{
		Android = 11
	}

	public static class Application
	{
		public static string identifier { get; set; } = "";
		public static string productName { get; set; } = "";
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit()
		{
			Console.WriteLine("[Application] quit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] open URL " + url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Android Phone";
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[Device] vibrate");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[Sound] " + name + " plays " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("[Sound] " + name + " plays " + clip.name + " at volume " + volumeScale);
		}
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name)
		{
			Console.WriteLine("[Animator] " + this.name + " trigger " + name);
		}
	}

	/// <summary>Alive for duration seconds of scaled time after its object is enabled.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime;

		void OnEnable()
		{
			startTime = Time.time;
		}

		public bool IsAlive(bool withChildren)
		{
			return Time.time - startTime < duration;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/path.json beside the program: an asset whose "m_Script" names its class and
		/// whose other keys are its fields. Null when there is no such file.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
			{
				return null;
			}
			string json = File.ReadAllText(file);
			string script = JsonNode.Parse(json)["m_Script"].GetValue<string>();
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
			Object asset = (Object)JsonUtility.FromJson(json, type);
			Engine.Invoke(asset, "OnEnable");
			return asset;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>JSON of public fields, enums as numbers, on System.Text.Json.</summary>
	public static class JsonUtility
	{
		static JsonSerializerOptions Options(bool prettyPrint)
		{
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object)
				{
					return;
				}
				foreach (JsonPropertyInfo property in info.Properties.Where(p => !(p.AttributeProvider is System.Reflection.FieldInfo)).ToArray())
				{
					info.Properties.Remove(property);
				}
				if (info.CreateObject == null)
				{
					info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
				}
			});
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint, TypeInfoResolver = resolver };
		}

		static readonly JsonSerializerOptions compact = Options(false);
		static readonly JsonSerializerOptions pretty = Options(true);

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		internal static object FromJson(string json, Type type)
		{
			return JsonSerializer.Deserialize(json, type, compact);
		}

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class MultilineAttribute : Attribute
	{
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
