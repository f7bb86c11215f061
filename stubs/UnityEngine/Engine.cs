// A stand-in for the Unity engine, not Unity itself (see Object.cs): its static services, the
// device stand-ins and the values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static int seedValue = Environment.TickCount;
		static System.Random generator = new System.Random(seedValue);

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// max is excluded here, as NextDouble stays below 1; Unity's float Range can also
			// return max.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Values last between runs in one file in the working folder, read at first use and written
	/// by Save and by Application.Quit.
	/// </summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
				{
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] p = line.Split('\t');
						values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Values)
				lines.Add(p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Scene names match without regard to case; the load takes effect at the start of the
		/// next frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			int i = Player.scenes.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0)
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel(i);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Player.scenes.Count)
				Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				Player.pendingLevel = index;
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Player.HasQuit = true;
		}

		/// <summary>
		/// The device stand-in prints the address.
		/// </summary>
		public static void OpenURL(string url)
		{
			// Only prints; Unity opens the address in the device's browser.
			Debug.Log("OpenURL: " + url);
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// The only key declared, with Unity's value 27.
		/// </summary>
		Escape = 27
	}

	public static class Input
	{
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		/// <summary>
		/// In pixels.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is tracked; buttons 1 and 2, which Unity reports, are always false
			// here.
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 until SetResolution, not the display's real size as in Unity.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// fullscreen is ignored.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The path has no extension: a TextAsset of the file under the Resources folder beside the
		/// running program whose path, less its extension, is that path; else null.
		/// </summary>
		public static Object Load(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root))
				return null;
			foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				string relative = Path.GetRelativePath(root, f).Replace('\\', '/');
				if (relative.Substring(0, relative.Length - Path.GetExtension(f).Length) == path)
					return new TextAsset(System.IO.File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) };
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum FullScreenMovieControlMode
	{
		Hidden = 3
	}

	/// <summary>
	/// The device stand-in: a movie is printed, not played.
	/// </summary>
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Movie: " + path);
			return true;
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

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black
		{
			get { return new Color(0, 0, 0, 1); }
		}
	}
}
