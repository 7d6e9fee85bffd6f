// A plain stand-in for the Unity engine, not Unity itself: the members that the game's scripts call, and
// the player loop that a host drives (Engine). There is no renderer, no audio device and no real physics:
// a collider is a sphere of half its object's largest scale, a rigidbody moves by the forces added to it,
// and an audio source counts its time and fills its clip's samples.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destroying a component throws an InvalidCastException in this stub, since the argument
		/// is cast to GameObject; Unity removes just that component and leaves its object in place.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(gameObject => gameObject.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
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

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 Normalize(Vector3 value) => value.magnitude > 0 ? value * (1f / value.magnitude) : value;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f) => Math.Abs(f);

		public static float Sin(float f) => (float)Math.Sin(f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// NextDouble never returns 1, so this stub's value lies in [0, 1), unlike Unity, where 1
		/// is included.
		/// </summary>
		public static float value => (float)generator.NextDouble();
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Draws in the editor's scene view, which does not exist here.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public enum KeyCode
	{
		Escape, Return, Space
	}

	/// <summary>
	/// Keys and buttons go by Unity's names ("up", "space", "Fire1"); a KeyCode by its name in lower case.
	/// </summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

		public static Vector3 mousePosition;

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());

		public static bool GetKeyUp(string name) => heldBefore.Contains(name) && !held.Contains(name);

		public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString().ToLower());

		public static bool GetButton(string buttonName) => held.Contains(buttonName);
	}

	public class Material
	{
		public Vector2 mainTextureScale = new Vector2 { x = 1, y = 1 };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		internal float radius => Math.Max(transform.localScale.x, Math.Max(transform.localScale.y, transform.localScale.z)) / 2;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		internal Vector3 force;

		public void AddForce(Vector3 added) => force = force + added;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.All<Collider>().Where(collider => (collider.transform.position - position).magnitude <= radius + collider.radius).ToArray();

		/// <summary>
		/// The nearest collider that the ray passes through.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider collider in Engine.All<Collider>())
			{
				Vector3 toCenter = collider.transform.position - ray.origin;
				float along = toCenter.x * ray.direction.x + toCenter.y * ray.direction.y + toCenter.z * ray.direction.z;
				if (along >= 0 && along < nearest && (toCenter - ray.direction * along).magnitude <= collider.radius)
				{
					nearest = along;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// This stub returns the first Camera component in the scene, whatever its object's tag;
		/// Unity returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.All<Camera>().FirstOrDefault();

		/// <summary>
		/// Orthographic along +z from the camera, one unit a pixel.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = transform.position + new Vector3(pos.x, pos.y, 0), direction = new Vector3(0, 0, 1) };
	}

	public class AudioClip : Object
	{
		public delegate void PCMReaderCallback(float[] data);

		public delegate void PCMSetPositionCallback(int position);

		internal int samples, frequency;
		internal PCMReaderCallback reader;
		internal PCMSetPositionCallback setPosition;

		public float length => samples / (float)frequency;

		/// <summary>
		/// Mono only: channels and stream are taken as given and not used.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency, reader = pcmreadercallback, setPosition = pcmsetpositioncallback };
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is stored but never read in this stub, so a source plays only after Play is
		/// called. In Unity, a source with playOnAwake set starts by itself, and the field defaults
		/// to true, not false.
		/// </summary>
		public bool loop, playOnAwake;
		public float volume = 1, pitch = 1, time;

		internal float[] output = new float[0];

		public bool isPlaying { get; internal set; }

		public void Play()
		{
			isPlaying = clip != null;
			time = 0;
			clip?.setPosition?.Invoke(0);
		}

		/// <summary>
		/// The samples that the clip gave in the last frame.
		/// </summary>
		public void GetOutputData(float[] samples, int channel) => Array.Copy(output, samples, Math.Min(output.Length, samples.Length));
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.prefabs.GetValueOrDefault(path);
	}

	public static class Application
	{
		public static void Quit() => Engine.quitCalled = true;
	}

	/// <summary>
	/// The Unity player's part, for a host and the tests: scenes and prefabs registered by name, and frames.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();

		public static string sceneName { get; private set; }

		public static bool quitCalled { get; internal set; }

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		internal static string sceneToLoad;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void RegisterScene(string name, Action build) => builders[name] = build;

		/// <summary>
		/// Held out of the scene, so it never updates; Resources.Load returns it by its name.
		/// </summary>
		public static void RegisterPrefab(GameObject prefab)
		{
			scene.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		public static void LoadScene(string name)
		{
			scene.Clear();
			touching.Clear();
			sceneToLoad = null;
			sceneName = name;
			builders[name]();
		}

		public static T[] All<T>() where T : Component => scene.SelectMany(gameObject => gameObject.GetComponents<T>()).ToArray();

		/// <summary>
		/// One frame with these keys and buttons held: Start, Update, a physics step, an audio step, the
		/// frame's destroys, then the scene that LoadScene asked for.
		/// </summary>
		public static void Frame(float deltaTime, params string[] held)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.held = new HashSet<string>(held);
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(behaviour => behaviour.started))
			{
				Send(behaviour, "Update");
			}

			foreach (Rigidbody body in All<Rigidbody>())
			{
				// This stub has no collision response: contacts only send OnCollisionEnter, and
				// bodies keep their velocity and pass through each other. Unity's physics pushes
				// overlapping bodies apart and changes their velocities.
				body.velocity = body.velocity + body.force * deltaTime;
				body.force = new Vector3();
				body.transform.position = body.transform.position + body.velocity * deltaTime;
			}
			Collider[] colliders = All<Collider>();
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
					Vector3 normal = a.transform.position - b.transform.position;
					if ((bodyA != null || bodyB != null) && normal.magnitude <= a.radius + b.radius && overlapping.Add((a, b)) && !touching.Contains((a, b)))
					{
						normal = Vector3.Normalize(normal);
						Vector3 relativeVelocity = (bodyA?.velocity ?? new Vector3()) - (bodyB?.velocity ?? new Vector3());
						ContactPoint[] contacts = new[] { new ContactPoint { point = b.transform.position + normal * b.radius, normal = normal } };
						foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
						{
							Collision collision = new Collision { gameObject = other.gameObject, relativeVelocity = relativeVelocity, contacts = contacts };
							foreach (MonoBehaviour behaviour in self.gameObject.GetComponents<MonoBehaviour>())
							{
								Send(behaviour, "OnCollisionEnter", collision);
							}
						}
					}
				}
			}
			touching = overlapping;

			foreach (AudioSource source in All<AudioSource>().Where(source => source.isPlaying))
			{
				source.output = new float[(int)Math.Round(source.clip.frequency * deltaTime)];
				source.clip.reader?.Invoke(source.output);
				source.time += deltaTime;
				if (source.time >= source.clip.length)
				{
					source.time -= source.clip.length;
					source.isPlaying = source.loop;
				}
			}

			foreach (GameObject gameObject in destroying)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(component => component.destroyed = true);
				scene.Remove(gameObject);
			}
			destroying.Clear();
			Input.heldBefore = Input.held;
			if (sceneToLoad != null)
			{
				LoadScene(sceneToLoad);
			}
		}

		/// <summary>
		/// Calls one of Unity's messages by name, private ones too, if the behaviour has it.
		/// </summary>
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
	}
}
