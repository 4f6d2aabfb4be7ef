// Plain stand-in for the Unity engine: only what the game's scripts and the example call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace UnityEngine {
	public class Object {
		public static readonly List<Object> dontDestroyOnLoad = new List<Object>();
		public string name;

		public static implicit operator bool(Object exists) => exists != null;

		// Prefabs are blank, so a copy is a new object of the scene named after the original.
		public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

		public static void DontDestroyOnLoad(Object target) => dontDestroyOnLoad.Add(target);

		public static T FindObjectOfType<T>() where T : Object => GameObject.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject;

		/// Runs the named method of this script after the given seconds, at once when there are none.
		public void Invoke(string methodName, float time) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (time <= 0)
				method.Invoke(this, null);
			else
				new Thread(() => {
					Thread.Sleep((int)(time * 1000));
					method.Invoke(this, null);
				}).Start();
		}
	}

	public class Transform {
		public Vector3 position, eulerAngles;
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height);

	public class Texture2D : Object {
		public int width, height;
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
	}

	public static class JsonUtility {
		// Text that isn't JSON throws ArgumentException.
		public static T FromJson<T>(string json) {
			try {
				return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
			} catch (JsonException e) {
				throw new System.ArgumentException(e.Message);
			}
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		// The game is built for Android.
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	public static class Resources {
		// The prefabs are missing art: each is a blank object named after its path.
		public static Object Load(string path) => new Object { name = path };
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}

namespace UnityEngine.UI {
}
