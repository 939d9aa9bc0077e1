using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, with the rules it rests on; each opens its scene through the
// example's Scenes and drives it as the example does.
public class GameTests
{
	/// <summary>
	/// Engine.Objects and pending calls aren't reset here; every test opens a scene first, which
	/// clears them.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.Ints.Clear();
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.Android;
		GamePlayScript.isBus2Unlocked = GamePlayScript.isBus3Unlocked = GameCompleteScript.isBus2Unlocked = GameCompleteScript.isBus3Unlocked = false;
	}

	static GameObject Find(string name) => Scenes.Find(name);

	static bool Active(string name) => Find(name).activeSelf;

	static string Text(string name) => Find(name).GetComponent<Text>().text;

	// Opens the level's scene, runs its first frame (0.1 s) and, unless told not to, clicks the objective's OK.
	static GamePlayScript Play(int level, bool ok = true)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		// Even levels use the desert scene and odd ones the city: level 6 opens GamePlay_Desert
		// and level 1 opens GamePlay_City.
		Scenes.Open(level % 2 == 0 ? "GamePlay_Desert" : "GamePlay_City");
		// This first frame runs each Start, with the level already saved just above.
		Scenes.Step();
		if (ok)
			Find("game").SendMessage("OkButtonClicked");
		return Find("game").GetComponent<GamePlayScript>();
	}

	static string Output(Action action)
	{
		var before = Console.Out;
		var output = new StringWriter();
		// Debug.Log writes to Console.Out, so the ad stub's line lands in this writer.
		Console.SetOut(output);
		action();
		Console.SetOut(before);
		return output.ToString();
	}

	[Fact]
	public void Splash_loads_MyMenu_after_five_seconds()
	{
		Scenes.Open("Splash");
		Scenes.Wait(4.9f);
		// After 49 frames Splash, index 0, is still open; the 50th frame reaches 5 s and the host
		// opens MyMenu.
		Assert.Equal(0, Application.loadedLevel);
		Scenes.Wait(0.1f);
		Assert.Equal("MyMenu", Scenes.Names[Application.loadedLevel]);
	}

	[Fact]
	public void Gameplay_start_spawns_the_environment_of_the_level_parity_and_caps_the_enemy_target()
	{
		Scenes.Open("GamePlay_City");
		Scenes.Step();
		Assert.NotNull(Find("ENV_CITY(Clone)"));
		Assert.Null(Find("DesertEnv(Clone)"));
		// Time stays stopped until the objective's OK, which this test never clicks.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, GamePlayScript.Target_No_Enemy);
		Assert.Equal(Find("level1").transform.position, Find("player").transform.position);

		// Opening a new scene clears the city objects, so the desert checks see only this scene.
		Play(6, false);
		Assert.NotNull(Find("DesertEnv(Clone)"));
		Assert.Equal(5, GamePlayScript.Target_No_Enemy);
		Assert.Equal(Find("level6").transform.position, Find("player").transform.position);
	}

	[Fact]
	public void Objective_ok_runs_time_and_hides_the_dialogue()
	{
		Play(1);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("objective"));
	}

	[Fact]
	public void Countdown_runs_out_once_and_fails_the_level()
	{
		var game = Play(1, false);
		// Set while time is still stopped, so the countdown starts from 3 once OK is clicked.
		game.Timer = 3;
		// With timeScale 0 a second of frames passes no scaled time, so the text is still unset.
		Scenes.Wait(1);
		Assert.Null(Text("timebar"));
		Find("game").SendMessage("OkButtonClicked");
		var output = Output(() => Scenes.Wait(3));
		Assert.Equal("00:00", Text("timebar"));
		Assert.True(Active("fail"));
		Assert.False(Active("timebar"));
		Assert.Contains("interstitial", output);
		// Two more seconds leave the timer at 0, showing it stops there once run out.
		Scenes.Wait(2);
		Assert.Equal(0, game.Timer);
	}

	[Fact]
	public void Countdown_shows_minutes_and_seconds()
	{
		// 75 s less one second of frames leaves 74 s, shown as 01:14.
		Play(1).Timer = 75;
		Scenes.Wait(1);
		Assert.Equal("01:14", Text("timebar"));
	}

	[Fact]
	public void Escape_pauses_on_Android_only()
	{
		foreach (var platform in new[] { RuntimePlatform.Android, RuntimePlatform.LinuxPlayer })
		{
			Play(1);
			// Set after Play, so only the Escape frame sees the platform under test.
			Application.platform = platform;
			Engine.Keys.Add(KeyCode.Escape);
			Scenes.Step();
			Assert.Equal(platform == RuntimePlatform.Android, Active("pausedialogue"));
			Assert.Equal(platform == RuntimePlatform.Android ? 0 : 1, Time.timeScale);
		}
	}

	[Fact]
	public void Level_complete_unlocks_pays_and_shows_the_dialogue_after_3_5_seconds_once_per_level()
	{
		PlayerPrefs.SetInt("totalLocks", 3);
		Play(3);
		Find("game").SendMessage("ShowGameComplete");
		Assert.Equal(4, PlayerPrefs.GetInt("totalLocks"));
		Assert.Equal(1500, PlayerPrefs.GetInt("UserCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bus2UnLocked"));
		// 34 frames keep the dialogue hidden; the 35th reaches 3.5 s.
		Scenes.Wait(3.4f);
		Assert.False(Active("complete"));
		var output = Output(() => Scenes.Wait(0.1f));
		Assert.True(Active("complete"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("timebar"));
		Assert.Contains("interstitial", output);

		// Replayed, it pays again but unlocks nothing new.
		PlayerPrefs.Ints.Remove("Bus2UnLocked");
		Find("game").SendMessage("ShowGameComplete");
		Assert.Equal(4, PlayerPrefs.GetInt("totalLocks"));
		Assert.Equal(3000, PlayerPrefs.GetInt("UserCash"));
		Assert.False(PlayerPrefs.Ints.ContainsKey("Bus2UnLocked"));
	}

	[Fact]
	public void Enemy_killed_particle_lasts_one_second()
	{
		Play(1);
		// The original particle is out of Objects, so the only Particle(Clone) found is the copy
		// at the given point.
		Find("game").SendMessage("EnemyKilledParticle", new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), Find("Particle(Clone)").transform.position);
		// Nine frames keep it; the tenth reaches 1 s and removes it.
		Scenes.Wait(0.9f);
		Assert.NotNull(Find("Particle(Clone)"));
		Scenes.Wait(0.1f);
		Assert.Null(Find("Particle(Clone)"));
	}

	[Fact]
	public void Next_saves_the_level_and_loads_the_scene_of_its_parity_or_home_past_9()
	{
		Play(1);
		Find("complete").SendMessage("NextButtonClicked");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal("GamePlay_Desert", Engine.LevelToLoad);
		// Opens the desert scene so the next click starts from level 2.
		Scenes.Loaded();
		Find("complete").SendMessage("NextButtonClicked");
		Assert.Equal("GamePlay_City", Engine.LevelToLoad);

		// Level 9 is the last: its Next goes to MainMenu instead of a level 10.
		Play(9);
		Find("complete").SendMessage("NextButtonClicked");
		Assert.Equal("MainMenu", Engine.LevelToLoad);
	}

	[Fact]
	public void Home_from_complete_and_fail_loads_MainMenu_with_an_interstitial()
	{
		foreach (var dialogue in new[] { "complete", "fail" })
		{
			Play(1);
			var output = Output(() => Find(dialogue).SendMessage("HomeButtonClicked"));
			Assert.Equal("MainMenu", Engine.LevelToLoad);
			Assert.Contains("interstitial", output);
		}
	}

	[Fact]
	public void Restart_reloads_the_open_scene()
	{
		Play(2);
		// The fail dialogue is inactive here, but the stub's SendMessage still reaches it.
		Find("fail").SendMessage("RestartButtonClicked");
		Assert.Equal("GamePlay_Desert", Engine.LevelToLoad);
	}

	[Fact]
	public void Unlock_bus_from_the_complete_dialogue_uses_the_level_read_at_its_start()
	{
		Play(5);
		Find("complete").SetActive(true);
		// This frame runs the dialogue's Start with level 5 saved; setting 3 afterwards doesn't
		// change which bus is unlocked.
		Scenes.Step();
		PlayerPrefs.SetInt("CurrentLevel", 3);
		Find("complete").SendMessage("UnlockBus");
		Assert.Equal(1, PlayerPrefs.GetInt("Bus3UnLocked"));
		Assert.False(PlayerPrefs.Ints.ContainsKey("Bus2UnLocked"));
	}

	[Fact]
	public void Score_counts_up_to_1010_and_90_m()
	{
		Play(1);
		Scenes.Wait(0.3f);
		Assert.NotEqual("1010", Text("scoretext"));
		Scenes.Wait(0.3f);
		Assert.Equal("1010", Text("scoretext"));
		Assert.Equal("90 m.", Text("distance"));
		Assert.Equal("90", Text("speed"));
		// A fresh scene with its counter set to 20 before Start shows the count stops at the
		// counter, not at a fixed 1010.
		Scenes.Open("GamePlay_City");
		Find("score").GetComponent<ScoreUpdate>().counter = 20;
		Scenes.Step();
		Find("game").SendMessage("OkButtonClicked");
		Scenes.Wait(0.6f);
		Assert.Equal("20", Text("scoretext"));
	}

	[Fact]
	public void Turntable_turns_at_its_speed()
	{
		Play(1);
		// Reset to identity so the turn is measured from forward: a 50° turn about y puts sin 50°,
		// about 0.766, in x, checked to 3 places.
		Find("showcase").transform.rotation = Quaternion.identity;
		Scenes.Wait(1);
		Assert.Equal(Math.Sin(50 * Math.PI / 180), Find("showcase").transform.TransformDirection(Vector3.forward).x, 3);
	}

	[Fact]
	public void Blink_shows_the_child_after_4_seconds_for_2()
	{
		Play(1);
		Scenes.Wait(3.8f);
		Assert.False(Active("blinkchild"));
		Scenes.Wait(0.1f);
		Assert.True(Active("blinkchild"));
		Scenes.Wait(1.9f);
		Assert.True(Active("blinkchild"));
		Scenes.Wait(0.1f);
		Assert.False(Active("blinkchild"));
		Scenes.Wait(4);
		Assert.True(Active("blinkchild"));
	}

	[Fact]
	public void Gate_opens_for_the_player_only_and_stops_at_5_seconds()
	{
		Play(1);
		var gate = Find("gate").GetComponent<AutoMoveAndRotate>();
		var fill = Find("fill").GetComponent<Image>();
		// An enemy entering must start nothing, and a further second of frames confirms nothing
		// starts later.
		Find("trigger").SendMessage("OnTriggerEnter", Find("enemy").GetComponent<Collider>());
		Scenes.Wait(1);
		Assert.False(gate.enabled || Active("fill"));

		Find("trigger").SendMessage("OnTriggerEnter", Find("player").GetComponent<Collider>());
		Assert.True(gate.enabled && Active("fill"));
		Scenes.Wait(1);
		Assert.Equal(0.25f, fill.fillAmount);
		Scenes.Wait(3.9f);
		Assert.Equal(1f, fill.fillAmount);
		// Fill is full and the gate has turned away from forward, yet it keeps moving until the
		// next frame switches it and the fill off.
		Assert.NotEqual(Vector3.forward, gate.transform.TransformDirection(Vector3.forward));
		Assert.True(gate.enabled);
		Scenes.Wait(0.1f);
		Assert.False(gate.enabled || Active("fill"));
	}

	[Fact]
	public void Shooter_triggers_React_on_an_Enemy_within_2_units_only()
	{
		Play(1);
		// This second frame, with time now running, lets the shooter reach the enemy 1.5 units
		// ahead of level1.
		Scenes.Step();
		Assert.Equal("React", Find("enemy").GetComponent<Animator>().trigger);

		Play(1);
		Find("enemy").tag = "Untagged";
		Assert.Contains("Did HitUntagged", Output(Scenes.Step));
		Assert.Null(Find("enemy").GetComponent<Animator>().trigger);

		Play(1);
		// At 2.5 units the enemy is beyond the 2-unit reach in the test name, so no hit is logged
		// and no trigger is set.
		Find("enemy").transform.position = Find("level1").transform.position + new Vector3(0, 0, 2.5f);
		Assert.DoesNotContain("Did Hit", Output(Scenes.Step));
		Assert.Null(Find("enemy").GetComponent<Animator>().trigger);
	}
}
