// The host's part: builds the scenes as their scene files would wire the scripts, and runs frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
	/// <summary>
	/// The order is the build order: Engine.Open turns a name into its index for
	/// Application.loadedLevel and LoadLevel(int) turns it back, so index 0 is the scene Program
	/// opens first.
	/// </summary>
	public static readonly string[] Names = { "Splash", "MyMenu", "MainMenu", "GamePlay_City", "GamePlay_Desert" };

	public static void Open(string name)
	{
		Engine.Scenes = Names;
		Engine.Open(name);
		Console.WriteLine("scene " + name);
		// Only Splash and the two gameplay scenes get objects; MyMenu and MainMenu open empty.
		if (name == "Splash")
			Make("splash").AddComponent<LoadMain>();
		else if (name.StartsWith("GamePlay_"))
			GamePlay();
	}

	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	// Frames of 0.1 s, each followed by the scene that the game asked for.
	public static void Wait(float seconds)
	{
		// Rounds to whole frames: 4.9 s gives 49 steps and 0.3 s gives 3.
		for (int i = 0; i < Math.Round(seconds * 10); i++)
			Step();
	}

	public static void Step()
	{
		Engine.Frame(0.1f);
		Loaded();
	}

	/// <summary>
	/// Opening clears every object and pending call, so the old scene's scripts stop as soon as the
	/// requested scene opens.
	/// </summary>
	public static void Loaded()
	{
		if (Engine.LevelToLoad != null)
			Open(Engine.LevelToLoad);
	}

	static void GamePlay()
	{
		// Ten markers 20 units apart along z, so level3 sits at (0, 0, 60).
		var levels = Enumerable.Range(0, 10).Select(i => Make("level" + i, position: new Vector3(0, 0, 20 * i))).ToArray();
		var particle = Make("Particle");
		// Taken out of Objects so it acts as a prefab: never updated or found by name, only copied
		// by Instantiate.
		Engine.Objects.Remove(particle);
		var player = Make("player", "Player");
		player.AddComponent<Collider>();
		player.AddComponent<raycastShooter>();
		var enemy = Make("enemy", "Enemy", position: levels[1].transform.position + new Vector3(0, 0, 1.5f));
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Animator>();

		// Fields are set after AddComponent, so they are in place before the first frame calls
		// Start, though not during Awake.
		var game = Make("game").AddComponent<GamePlayScript>();
		game.Levels = levels;
		game.Particles = new[] { particle };
		game.ActivePlayer = player;
		game.Timer = 60;
		game.TimeBar = Make("timebar");
		game.TimeText = game.TimeBar.AddComponent<Text>();
		game.ObjectiveDialogue = Make("objective");
		game.GameCompleteDialogue = Make("complete", active: false);
		game.GameCompleteDialogue.AddComponent<GameCompleteScript>();
		game.GameFailDialogue = Make("fail", active: false);
		game.GameFailDialogue.AddComponent<GameFailScript>();
		Make("pause").AddComponent<PauseDialogueHandler>().PauseDialogue = Make("pausedialogue", active: false);
		Make("ads").AddComponent<GoogleMobileAdsDemoScript>();

		var opener = Make("trigger").AddComponent<openGate>();
		opener.Gate = Make("gate").AddComponent<AutoMoveAndRotate>();
		opener.Gate.rotateAxis = new Vector3(0, 1, 0);
		opener.Gate.rotateDegreesPerSecond = 18;
		opener.FillImage = Make("fill");
		opener.buttonFillImage = opener.FillImage.AddComponent<Image>();

		var score = Make("score").AddComponent<ScoreUpdate>();
		score.counter = 1010;
		score.ScoreText = Make("scoretext").AddComponent<Text>();
		score.DistanceText = Make("distance").AddComponent<Text>();
		score.SpeedText = Make("speed").AddComponent<Text>();
		Make("showcase").AddComponent<car_rotation>().AroundY = 1;
		var blink = Make("blink");
		blink.AddComponent<enableDisableScript>();
		// The child starts hidden and is reached only through blink's transform.
		Make("blinkchild", active: false).transform.SetParent(blink.transform);
	}

	static GameObject Make(string name, string tag = "Untagged", bool active = true, Vector3 position = default)
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.position = position;
		made.SetActive(active);
		return made;
	}
}
