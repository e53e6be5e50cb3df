/*
 * Drives the game through Host the way a player would, then checks what the scene objects and
 * Const hold afterwards. Each test gets a fresh Host from the constructor, after the saved prefs
 * and the static flags are reset. Type sends one input and then runs frames until nothing is
 * moving. Press and Frame step one frame at a time, so a test can watch the frames in between.
 * Objects are looked up by name in host.objects, which holds only the current scene's objects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests share one class and run one at a time.
public class GameTests {
	Host host;

	public GameTests () {
		// Deleting the prefs file means the best score and the sound setting start from their
		// missing-key defaults.
		File.Delete (PlayerPrefs.file);
		ClickManage.Wasplayed = false;
		Application.quitting = false;
		host = new Host ();
	}

	GameObject Find (string name) {
		// Returns null when no object in the current scene has that name, so Find(...).activeSelf
		// throws for an object that only the other scene builds.
		return host.objects.Find (go => go.name == name);
	}

	string Digit (string name) {
		// The host names the digit sprites "0" to "9", so this returns the digit that is shown.
		return Find (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	// Side 1 or 2 that showed more different faces, 0 on a tie.
	int MoreFaces () {
		// Repeated faces count once. For example, quizLeft {3, 3, 5} counts 2 and quizRight {1, 2,
		// 4} counts 3, so the result is 2.
		int left = host.main.quizLeft.Distinct ().Count (), right = host.main.quizRight.Distinct ().Count ();
		return left > right ? 1 : right > left ? 2 : 0;
	}

	[Fact]
	public void ScenesOpenAndClose () {
		// Each Type settles, so the level switch has finished before loadedLevelName is read.
		host.Type ("play");
		Assert.Equal ("Game", Application.loadedLevelName);
		host.Type ("tutorial");
		host.Type ("back");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.False (ClickManage.Wasplayed);
		host.Type ("play");
		host.Type ("Menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
		host.Type ("play");
		host.Type ("Replay");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.NotNull (host.main);
	}

	[Fact]
	public void SoundSwitchesAndIsKept () {
		host.Type ("sound");
		Assert.Same (host.click.soundoff, host.click.SoundBtn.sprite);
		// The volume is read from the AudioSource that Load puts on the camera.
		Assert.Equal (0, Camera.main.GetComponent<AudioSource> ().volume);
		Assert.Equal ("off", PlayerPrefs.GetString ("Sound", "?"));
		host.Type ("play");
		Assert.Same (host.click.soundoff, host.click.SoundBtn.sprite);
		Assert.Equal (0, Camera.main.GetComponent<AudioSource> ().volume);
		host.Type ("sound");
		Assert.Equal (1, Camera.main.GetComponent<AudioSource> ().volume);
		// Writing the pref directly checks what a stored value other than "off" gives once the
		// Menu is rebuilt.
		PlayerPrefs.SetString ("Sound", "loud");
		host.Type ("back");
		Assert.Equal (0, Camera.main.GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void EscapeQuitsFromTheMenuOnly () {
		host.Type ("play");
		// In the Game scene Escape leaves quitting false. Only the Menu sets it.
		host.Type ("esc");
		Assert.False (Application.quitting);
		host.Type ("back");
		host.Type ("esc");
		Assert.True (Application.quitting);
	}

	[Fact]
	public void HowToPlayHidesAndStaysHiddenAfterReplay () {
		Assert.True (Find ("HowToPlay").activeSelf);
		host.Type ("tutorial");
		Assert.False (Find ("HowToPlay").activeSelf);
		host.Type ("replay");
		Assert.False (Find ("HowToPlay").activeSelf);
	}

	[Fact]
	public void RoundShowsThreeFacesBeforeAnswersCount () {
		host.Type ("play");
		Assert.True (Find ("TapToStart").activeSelf);
		// Press without settling leaves the countdown and tweens to the frame-by-frame loop below.
		host.Press ("tap");
		List<string> left = new List<string> (), right = new List<string> ();
		bool open = false;
		// Both sides are pressed every frame. Press drops them while the buttons are disabled, so
		// the score must still be 0 when the loop ends. The loop stops on the first frame after
		// which the buttons are enabled.
		for (int frame = 0; frame < 100 && !host.main.Le.enabled; frame++) {
			host.Press ("left");
			host.Press ("right");
			host.Frame ();
			// A window counts as open when its y scale is below 1. Each closed-to-open change
			// records the pair of faces shown at that moment.
			bool nowOpen = host.main.windowsLeft.transform.localScale.y < 1;
			if (nowOpen && !open) {
				left.Add (host.main.faceLeft.sprite.name);
				right.Add (host.main.faceRight.sprite.name);
			}
			open = nowOpen;
		}
		Assert.False (Find ("TapToStart").activeSelf);
		Assert.False (Find ("CountdownPanel").activeSelf);
		Assert.True (host.main.Le.enabled && host.main.Ri.enabled);
		// The recorded faces must match quizLeft and quizRight in order, which ties the quiz lists
		// to what was drawn.
		Assert.Equal (host.main.quizLeft.Select (i => host.main.sprites [i].name), left);
		Assert.Equal (host.main.quizRight.Select (i => host.main.sprites [i].name), right);
		Assert.Equal (3, left.Count);
		Assert.Equal (0, Const.score);
		// Until an answer is wrong, the Game Over panel stays at its off-screen start height of
		// 1000.
		Assert.Equal (1000, host.main.GameOver.transform.localPosition.y);
	}

	[Fact]
	public void RightScoresWrongEndsAndBestIsKept () {
		host.Type ("play");
		host.Type ("tap");
		// A second tap while the badge grows counts nothing.
		host.Press (MoreFaces () == 1 ? "left" : "right");
		// This Type lets the badge tween finish, which is why its scale is back to 0 below.
		host.Type (MoreFaces () == 1 ? "left" : "right");
		Assert.Equal (1, Const.score);
		Assert.Equal ("1", Digit ("Units"));
		Assert.Equal (0, host.main.GOOD.rectTransform.localScale.x);
		Assert.True (host.main.Le.enabled);
		host.Type (MoreFaces () == 1 ? "right" : "left");
		// A wrong side moves the panel to (0, 96, 0) and saves the score as the best, and the best
		// text takes this color.
		Assert.Equal (new Vector3 (0, 96, 0), host.main.GameOver.transform.localPosition);
		Assert.Equal ("1", host.main.score.text);
		Assert.Equal ("Best: 1", host.main.best.text);
		Assert.Equal (new Color (1f, 0.92f, 0.016f), host.main.best.color);
		Assert.Equal (1, PlayerPrefs.GetInt ("best", 0));
		// Behind the Game Over panel the answers count nothing.
		host.Type ("left");
		host.Type ("right");
		Assert.Equal (1, Const.score);

		// After Replay, a wrong first answer gives score 0. It leaves the stored best at 1 and the
		// best text without the new-best color.
		host.Type ("Replay");
		host.Type ("tap");
		host.Type (MoreFaces () == 1 ? "right" : "left");
		Assert.Equal ("0", host.main.score.text);
		Assert.Equal ("Best: 1", host.main.best.text);
		Assert.NotEqual (new Color (1f, 0.92f, 0.016f), host.main.best.color);
		Assert.Equal (1, PlayerPrefs.GetInt ("best", 0));
	}

	[Fact]
	public void ScoreDigits () {
		host.Type ("play");
		// Const.score is set directly, and one Frame is enough for the digit renderers to show it.
		// Tens is expected hidden below 10 and Hundreds hidden below 100.
		Const.score = 7;
		host.Frame ();
		Assert.Equal ("7", Digit ("Units"));
		Assert.False (Find ("Tens").activeSelf);
		Const.score = 42;
		host.Frame ();
		Assert.Equal (new[] { "4", "2" }, new[] { Digit ("Tens"), Digit ("Units") });
		Assert.True (Find ("Tens").activeSelf);
		Assert.False (Find ("Hundreds").activeSelf);
		Const.score = 257;
		host.Frame ();
		Assert.Equal (new[] { "2", "5", "7" }, new[] { Digit ("Hundreds"), Digit ("Tens"), Digit ("Units") });
		Assert.True (Find ("Hundreds").activeSelf);
	}

	[Fact]
	public void FromLevelEightTheRightSideShowsMoreFaces () {
		host.Type ("play");
		host.Type ("tap");
		// Over 200 rounds no pair may tie, and every answer for the side with more distinct faces
		// must add exactly one point.
		for (int round = 0; round < 200; round++) {
			int side = MoreFaces ();
			Assert.NotEqual (0, side);
			int score = Const.score;
			host.Press (side == 1 ? "left" : "right");
			Assert.Equal (score + 1, Const.score);
			// Hoantat starts the next round at this level.
			host.main.currentLevel = 8 + round % 2;
			// Settle runs the frames until the next round's tweens and countdown are done, before
			// MoreFaces reads the new quiz lists.
			host.Settle ();
		}
	}
}
