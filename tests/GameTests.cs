/*
 * Tests that drive the game through Engine with no player. Each test calls Load, which registers
 * the scenes and prefabs and then loads one scene. It then steps frames of 0.02 s with named keys
 * held and checks positions, renderer flags, playing clips and the current scene name. Engine
 * state, Input.mousePosition and MenuObject.chosenCmd are static and shared between tests, which
 * is why tests do not run in parallel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene that example/ registers and runs frames of 1/50 s with keys held.
/// </summary>
public class GameTests
{
	static void Load(string scene)
	{
		// Registration runs before every load, so each test works on its own whatever order the
		// tests run in.
		Program.Register();
		Engine.LoadScene(scene);
	}

	static void Frames(int count, params string[] held)
	{
		for (int i = 0; i < count; i++)
		{
			// This is the same step as Program.Main, so 50 frames make one second of game time.
			Engine.Frame(0.02f, held);
		}
	}

	static Transform At(string name) => GameObject.Find(name).transform;

	/// <summary>
	/// An object can carry several AudioSources, so every source is checked. Clips are matched by
	/// name, which Make takes from the AudioClip field.
	/// </summary>
	static bool Playing(string name, string clip) => GameObject.Find(name).GetComponents<AudioSource>().Any(source => source.isPlaying && source.clip.name == clip);

	[Fact]
	public void ToneAndBeatFrequencies()
	{
		Assert.Equal(new[] { 50f, 80f, 105f, 80f, 0f }, new[] { "A", "B", "C", "AC", "AB" }.Select(WaveArtifact.getFrequency));
		Assert.Equal(new[] { 30f, 25f, 55f, 0f }, new[] { "AB", "BC", "AC", "A" }.Select(WaveArtifact.getMonauralFrequency));
	}

	[Fact]
	public void MenuChoosesByHeldArrowOrPointerAndFires()
	{
		Load("menu");
		Input.mousePosition = new Vector3();
		// The field is static and keeps its value from earlier tests, so it is reset here.
		MenuObject.chosenCmd = 0;
		Frames(3);
		Frames(10, "down");
		Assert.Equal(1, MenuObject.chosenCmd);
		Assert.True(At("Quit").position.z < 0);
		Assert.Equal(0f, At("Play").position.z);
		// An empty frame between two held keys makes "return" a separate press from the held
		// "down".
		Frames(1);
		Frames(1, "return");
		Assert.True(Engine.quitCalled);

		// The pointer is placed on Play at (0, 1, 0), so command 0 is chosen and Fire1 loads
		// protolevel.
		Input.mousePosition = new Vector3(0, 1, 0);
		Frames(1);
		Assert.Equal(0, MenuObject.chosenCmd);
		Frames(1, "Fire1");
		Assert.Equal("protolevel", Engine.sceneName);
	}

	[Fact]
	public void EscapeTogglesQuitPromptAndReturnThenLeaves()
	{
		Load("protolevel");
		Renderer prompt = GameObject.Find("ReallyQuit").GetComponent<Renderer>();
		Frames(1, "escape");
		Frames(1);
		Assert.True(prompt.enabled);
		Frames(1, "escape");
		Frames(1);
		Assert.False(prompt.enabled);
		// "return" with the prompt hidden leaves the scene as it is.
		Frames(1, "return");
		Frames(1);
		Assert.Equal("protolevel", Engine.sceneName);
		Frames(1, "escape");
		Frames(1);
		Frames(1, "return");
		Frames(1);
		Assert.Equal("menu", Engine.sceneName);
	}

	[Fact]
	public void ArrowKeyRollsPlayerAndRollingSoundFollowsSpeed()
	{
		Load("protolevel");
		Frames(10, "right");
		AudioSource rolling = GameObject.Find("PlayerSphere").GetComponents<AudioSource>().First(source => source.clip.name == "rollingSound");
		Frames(1);
		Vector3 velocity = GameObject.Find("PlayerSphere").GetComponent<Rigidbody>().velocity;
		// Ten frames of "right" are 0.2 s. They give x velocity 5, volume 0.5 and pitch 0.975.
		// Twenty more frames bring volume and pitch to 1.
		Assert.Equal((5f, 0f), (velocity.x, velocity.z));
		Assert.Equal(0.5f, rolling.volume, 4);
		Assert.Equal(0.975f, rolling.pitch, 4);
		Frames(20, "right");
		Assert.Equal((1f, 1f), (rolling.volume, rolling.pitch));
	}

	[Fact]
	public void SpacePullsOnlyBallsWithinSevenUnits()
	{
		Load("protolevel");
		// BallA is 4 units from the player at the origin. BallB at (12, 0, 4) is about 12.65 units
		// away, outside the seven-unit reach.
		At("BallA").position = new Vector3(0, 0, 4);
		Frames(1, "space");
		Assert.Equal(-0.21f, GameObject.Find("BallA").GetComponent<Rigidbody>().velocity.z, 4);
		Assert.Equal(0f, GameObject.Find("BallB").GetComponent<Rigidbody>().velocity.magnitude);
	}

	[Fact]
	public void OnlyCollisionsFasterThanFivePlayTheCollisionClip()
	{
		Load("protolevel");
		Frames(8, "right");
		// Eight frames stay below the speed of 5 that ten frames reach. Twelve frames exceed it.
		At("BallC").position = At("PlayerSphere").position + new Vector3(1.05f, 0, 0);
		Frames(1);
		Assert.False(Playing("PlayerSphere", "collisionSound"));
		Frames(4, "right");
		At("BallB").position = At("PlayerSphere").position + new Vector3(1.05f, 0, 0);
		Frames(1);
		Assert.True(Playing("PlayerSphere", "collisionSound"));
	}

	[Fact]
	public void CameraFollowsPlayerOnXAndZAtItsOwnHeight()
	{
		Load("protolevel");
		Frames(10, "up", "left");
		Vector3 player = At("PlayerSphere").position;
		Frames(1);
		Vector3 camera = At("Camera").position;
		Assert.Equal((player.x, 10f, player.z), (camera.x, camera.y, camera.z));
	}

	[Fact]
	public void ToneBallHumsItsFrequencyUnderItsLight()
	{
		Load("protolevel");
		Frames(1);
		// 882 samples are 0.02 s at 44100 Hz. They are compared with a 105 Hz sine, the value
		// getFrequency gives for "C".
		float[] samples = new float[882];
		GameObject.Find("BallC").GetComponent<AudioSource>().GetOutputData(samples, 0);
		for (int n = 0; n < samples.Length; n++)
		{
			Assert.Equal(Math.Sin(2 * Math.PI * 105 * n / 44100), samples[n], 4);
		}
		Frames(1);
		// The light sits one unit above its ball and is gone within two frames after the ball is
		// destroyed.
		Assert.Equal(At("BallC").position + new Vector3(0, 1, 0), At("BlueBallLight(Clone)").position);
		UnityEngine.Object.Destroy(GameObject.Find("BallC"));
		Frames(2);
		Assert.Null(GameObject.Find("BlueBallLight(Clone)"));
	}

	[Fact]
	public void DoorsOpenOnOneToneOrTwoBallsBeatThenLeaveWithThem()
	{
		Load("protolevel");
		// With A next to C at the C door, that door stays shut. It opens once A moves away.
		At("BallC").position = new Vector3(-10, 0, 8);
		At("BallA").position = new Vector3(-10, 0, 12);
		Frames(1);
		Assert.False(Playing("DoorC", "doorOpeningSound"));
		At("BallA").position = new Vector3(9, 0, 8);
		Frames(1);
		Assert.True(Playing("DoorC", "doorOpeningSound"));
		Assert.False(Playing("DoorAB", "doorOpeningSound"));
		At("BallB").position = new Vector3(11, 0, 8);
		Frames(1);
		Assert.True(Playing("DoorAB", "doorOpeningSound"));
		Frames(10);
		Assert.NotEqual(new Vector3(-10, 0, 10), At("DoorC").position);
		Assert.False(Playing("PlayerSphere", "doorOpenSound"));
		Frames(50);
		Assert.All(new[] { "DoorC", "DoorAB", "BallA", "BallB", "BallC" }, name => Assert.Null(GameObject.Find(name)));
		Assert.True(Playing("PlayerSphere", "doorOpenSound"));
	}

	[Fact]
	public void EndShowsStageClearThenMenuAfterThreeSeconds()
	{
		Load("protolevel");
		Renderer stageClear = GameObject.Find("StageClear").GetComponent<Renderer>();
		At("BallA").position = At("End").position;
		Frames(1);
		Assert.False(stageClear.enabled);
		At("PlayerSphere").position = At("End").position;
		Frames(1);
		Assert.True(stageClear.enabled);
		Assert.True(Playing("PlayerSphere", "levelDoneSound"));
		// With the first frame, 149 frames stay in protolevel. The menu loads within the next
		// three frames, about 3 s.
		Frames(148);
		Assert.Equal("protolevel", Engine.sceneName);
		Frames(3);
		Assert.Equal("menu", Engine.sceneName);
	}

	[Fact]
	public void LevelStartPlaysItsClipAndLoopsTheMusic()
	{
		Load("protolevel");
		Frames(1);
		Assert.True(Playing("PlayerSphere", "levelStartSound"));
		// After 61 frames (1.22 s), the music plays and the start clip has ended.
		Frames(60);
		Assert.True(Playing("PlayerSphere", "bgSound"));
		Assert.False(Playing("PlayerSphere", "levelStartSound"));
	}

	[Fact]
	public void LevelCubeTilesItsTextureByItsScale()
	{
		Load("protolevel");
		Frames(1);
		Vector2 tiling = GameObject.Find("Wall").GetComponent<Renderer>().material.mainTextureScale;
		// The tiling equals the Wall's local scale of (40, 4, 1).
		Assert.Equal((40f, 4f), (tiling.x, tiling.y));
	}
}
