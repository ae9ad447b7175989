/*
 * Drives the example scenes through Program's helpers and checks what the behaviours write to
 * PlayerPrefs, Time, AudioListener, Application and the HUD. Each test first builds a scene with
 * Loading, Race or Showroom. Their Engine.Reset clears the shared static state except Time.time.
 * The test then advances time with Engine.Frame or touches buttons with Press and Tap.
 */
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.PlayerPrefs;
using static UnityEngine.TouchPhase;

public class GameTests {
	[Fact]
	public void LoadingScreen() {
		Loading();
		Engine.Frame();
		// With the first frame the clock is exactly 10 s past Loading and no level is asked; the
		// next 0.25 s frame brings the request.
		Engine.Frame(9.75f);
		Assert.Null(Application.levelAsked);
		Engine.Frame();
		Assert.Equal(("Vehicle Selection", SleepTimeout.NeverSleep), (Application.levelAsked, Screen.sleepTimeout));
	}

	[Fact]
	public void RaceControls() {
		var hud = Race();
		SetInt("Gear", 1);
		SetFloat("zoom", 1);
		// Each row gives the button, the key, the value while held and the value after release;
		// only Gear dims its sprite, to alpha 0.3.
		foreach (var (button, key, held, released) in new[] { ("accelerate", "race", 1, 0), ("reverse", "race", -1, 0), ("Gear", "wheeling", 1, 0), ("cami", "camChange", 0, 1) }) {
			var sprite = Press(button, Began, Stationary);
			Assert.Equal((held, button == "Gear" ? 0.3f : 1), (GetFloat(key), sprite.color.a));
			Press(button, Ended);
			Assert.Equal((released, 1f), (GetFloat(key), sprite.color.a));
		}
		Assert.Equal((0f, 0f, hud.adio), (GetFloat("Gear"), GetFloat("zoom"), hud.audio.played));
		Press("header", Ended);
		Assert.Equal("headerAni", hud.head.animation.played);
		Press("hs", Ended);
		Tap(new Vector3(9, 9, 0), Ended);
		Assert.Equal((0f, 1f, 1f, "headerAni 1"), (GetFloat("race"), GetFloat("camChange"), Time.timeScale, hud.head.animation.played));
	}

	[Fact]
	public void PauseMenu() {
		var hud = Race();
		object State() => (Time.timeScale, AudioListener.pause, hud.pauseDialog.gameObject.activeSelf, hud.pauseBackGround.gameObject.activeSelf);
		var output = new System.IO.StringWriter();
		// Captures the line that the stub ad service prints.
		System.Console.SetOut(output);
		Press("pause", Ended);
		Assert.Equal((0f, true, true, true), State());
		Assert.Contains("interstitial", output.ToString());
		Press("resume", Ended);
		Assert.Equal((1f, true, true, true), State());
		// The dialog and audio pause clear only after this further second.
		Engine.Frame(1);
		Assert.Equal((1f, false, false, false), State());
		// The stub's LoadLevel keeps the scene, so pause still exists in each round.
		foreach (var (button, level) in new[] { ("restart", "0"), ("back", "Vehicle Selection") }) {
			Press("pause", Ended);
			Press(button, Ended);
			Engine.Frame(1);
			Assert.Equal(level, Application.levelAsked);
		}
	}

	[Fact]
	public void IndicatorsFollow() {
		Race();
		var car = GameObject.Find("car").transform;
		var mine = GameObject.Find("MYindi").transform;
		car.localPosition = new Vector3(1, 2, 3);
		car.Rotate(0, 90, 0);
		mine.localPosition = GameObject.Find("Cylinder").transform.localPosition = new Vector3(4, 5, 6);
		Engine.Frame();
		// MYindi takes the car's x and z but keeps its own y, and copies the car's rotation;
		// indicator takes the Cylinder's x and z, with y 0.
		Assert.Equal((new Vector3(1, 5, 3), car.rotation, new Vector3(4, 0, 6)), (mine.localPosition, mine.rotation, GameObject.Find("indicator").transform.localPosition));
	}

	[Fact]
	public void ShowroomTurns() {
		Showroom();
		Engine.Frame();
		Assert.Equal((-0.2f, 0.3f), (GameObject.Find("car").transform.rotation.y, GameObject.Find("stage").transform.rotation.y));
	}

	[Fact]
	public void Countdown() {
		var hud = Race();
		foreach (var text in new[] { "3", "2", "1", "GO!" }) {
			Engine.Frame(1);
			Assert.Equal((0f, text), (GetFloat("race"), hud._CountDown.text));
		}
		Engine.Frame(1);
		Assert.Equal((1f, false), (GetFloat("race"), hud._CountDown.gameObject.activeSelf));
		SetInt("race", 0);
		Engine.Frame(1);
		Assert.Equal(0, GetFloat("race"));
	}
}
