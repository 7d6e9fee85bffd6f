using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: builds the scenes and prefabs that the scripts look up, loads "menu" and
/// runs frames of 1/50 s on the keys read from standard input.
/// </summary>
public static class Program
{
	public static void Register()
	{
		foreach (string light in new[] { "RedBallLight", "GreenBallLight", "BlueBallLight" })
		{
			Engine.RegisterPrefab(Make(light, new Vector3(), typeof(followBall)));
		}

		Engine.RegisterScene("menu", () =>
		{
			Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera));
			Make("Menu", new Vector3(), typeof(MenuStuff));
			Make("Play", new Vector3(0, 1, 0), typeof(Collider), typeof(MenuObject)).GetComponent<MenuObject>().cmd = 0;
			Make("Quit", new Vector3(0, -1, 0), typeof(Collider), typeof(MenuObject)).GetComponent<MenuObject>().cmd = 1;
		});

		Engine.RegisterScene("protolevel", () =>
		{
			GameObject player = Make("PlayerSphere", new Vector3(), typeof(Collider), typeof(Rigidbody), typeof(PlayerMovement), typeof(SoundThing));
			Make("Camera", new Vector3(0, 10, 0), typeof(FollowCharacter)).GetComponent<FollowCharacter>().follow = player;
			Make("Prompt", new Vector3(), typeof(BasicMenu));
			Make("ReallyQuit", new Vector3(0, 5, 0), typeof(Renderer)).GetComponent<Renderer>().enabled = false;
			Make("StageClear", new Vector3(0, 5, 0), typeof(Renderer)).GetComponent<Renderer>().enabled = false;
			Make("Wall", new Vector3(0, 0, 25), typeof(Renderer), typeof(LevelCubeScript)).transform.localScale = new Vector3(40, 4, 1);
			Ball("A", 8);
			Ball("B", 12);
			Ball("C", -10);
			Make("DoorC", new Vector3(-10, 0, 10), typeof(Collider), typeof(DoorScript)).GetComponent<DoorScript>().codeName = "C";
			Make("DoorAB", new Vector3(10, 0, 10), typeof(Collider), typeof(DoorScript)).GetComponent<DoorScript>().codeName = "AB";
			Make("End", new Vector3(0, 0, 20), typeof(Collider), typeof(EndScript));
		});
	}

	/// <summary>
	/// A tone ball 6 units before its door, beyond the door's reach. Its own AudioSource comes first, as
	/// WaveArtifact puts its sine on the first one.
	/// </summary>
	static void Ball(string code, float x)
	{
		Make("Ball" + code, new Vector3(x, 0, 4), typeof(Collider), typeof(Rigidbody), typeof(AudioSource), typeof(WaveArtifact)).GetComponent<WaveArtifact>().codeName = code;
	}

	/// <summary>
	/// Every public AudioClip field gets a silent clip of one second named after it: the sound art is missing.
	/// </summary>
	static GameObject Make(string name, Vector3 position, params Type[] types)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		foreach (Type type in types)
		{
			Component component = gameObject.AddComponent(type);
			foreach (FieldInfo field in type.GetFields().Where(field => field.FieldType == typeof(AudioClip)))
			{
				field.SetValue(component, AudioClip.Create(field.Name, 44100, 1, 44100, false, null, null));
			}
		}
		return gameObject;
	}

	/// <summary>
	/// A line a step: "N key ..." runs N frames with those keys held, an empty line one frame with none,
	/// and "mouse X Y" moves the pointer.
	/// </summary>
	public static void Main()
	{
		Register();
		Engine.LoadScene("menu");
		for (string line; (line = Console.ReadLine()) != null; )
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "mouse")
			{
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			}
			else
			{
				for (int frame = words.Length > 0 ? int.Parse(words[0]) : 1; frame > 0 && !Engine.quitCalled; frame--)
				{
					Engine.Frame(0.02f, words.Skip(1).ToArray());
				}
			}
			if (Engine.quitCalled)
			{
				Console.WriteLine("quit");
				return;
			}
			Console.WriteLine($"time {Time.time:0.00}");
			foreach (GameObject gameObject in Engine.scene)
			{
				Vector3 position = gameObject.transform.position;
				string text = $"{gameObject.name} ({position.x:0.00}, {position.y:0.00}, {position.z:0.00})";
				Renderer renderer = gameObject.GetComponent<Renderer>();
				if (renderer != null)
				{
					text += (renderer.enabled ? " shown " : " hidden ") + $"tiling {renderer.material.mainTextureScale.x}x{renderer.material.mainTextureScale.y}";
				}
				foreach (AudioSource source in gameObject.GetComponents<AudioSource>().Where(source => source.isPlaying))
				{
					text += $" {source.clip.name} {source.volume:0.00}";
				}
				Console.WriteLine(text);
			}
		}
	}
}
