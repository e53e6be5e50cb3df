// The start: a console host that does Unity's part. It builds the Menu and Game scenes' objects in
// code, runs the frame loop, turns typed words into clicks and keys, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host {
	/// <summary>
	/// Each Frame takes 0.1 seconds off every running tween, so a tween's "time" is used up in
	/// steps of 0.1.
	/// </summary>
	const float frameTime = 0.1f;
	/// <summary>
	/// While Playing, the countdown clip counts as ending every third frame, and OnComplete is sent
	/// at each end.
	/// </summary>
	const int clipFrames = 3;

	/// <summary>
	/// Holds every object of the current scene in creation order. Frame updates and prints them in
	/// this order, and Load clears the list.
	/// </summary>
	public List<GameObject> objects = new List<GameObject> ();
	public ClickManage click;
	public Main main;
	/// <summary>
	/// The Animator on the Countdown object. It is null in the Menu scene.
	/// </summary>
	Animator countdown;
	int clipFrame;
	/// <summary>
	/// The last printed description of each object, so Frame prints only new or changed looks.
	/// </summary>
	Dictionary<GameObject, string> looks = new Dictionary<GameObject, string> ();

	public static void Main () {
		Host host = new Host ();
		Console.WriteLine ("Type: tap, esc, play, replay, back, tutorial, sound, left, right, Replay, Menu");
		string word;
		// Reading stops at end of input or once Application.Quit has set quitting.
		while (!Application.quitting && (word = Console.ReadLine ()) != null) {
			host.Type (word.Trim ());
		}
	}

	public Host () {
		// This only asks for the Menu. Settle's first Frame then sees levelAsked and builds it.
		Application.LoadLevel ("Menu");
		Settle ();
	}

	// One input, as the scene's buttons would route it, then frames until all is still.
	public void Type (string word) {
		Press (word);
		Settle ();
	}

	/// <summary>
	/// Sends one input without running a frame. Tap and Escape set Input fields that are cleared at
	/// the end of the next Frame, so only that frame's Updates see them.
	/// </summary>
	public void Press (string word) {
		switch (word) {
		case "tap":
			Input.mouseButtonDown = 0;
			break;
		case "esc":
			Input.keyDown = KeyCode.Escape;
			break;
		case "play":
		case "replay":
		case "back":
		case "tutorial":
			click.OnClick (word);
			break;
		case "sound":
			click.soundclick ();
			break;
		case "left":
		case "right":
			// A side is dropped while its button is disabled, and also in the Menu scene, where
			// main is null.
			if (main != null && (word == "left" ? main.Le : main.Ri).enabled) {
				main.Onclick (word == "left" ? 1 : 2);
			}
			break;
		case "Replay":
			main?.Replay ();
			break;
		case "Menu":
			main?.Menu ();
			break;
		default:
			Console.WriteLine ("? " + word);
			break;
		}
	}

	public void Settle () {
		// Runs at least one frame, then keeps going while a tween is pending, the countdown plays
		// or a load is waiting. It stops early once quitting is set.
		do {
			Frame ();
		} while (!Application.quitting && (iTween.Running || Playing || Application.levelAsked != null));
	}

	bool Playing {
		// Disabling the Animator or hiding its object ends the clip and Settle's wait on it.
		get { return countdown != null && countdown.enabled && countdown.gameObject.activeSelf; }
	}

	public void Frame () {
		// A LoadLevel call takes effect only at the start of the next frame, so the rest of the
		// frame that asked still runs on the old scene.
		if (Application.levelAsked != null) {
			Load (Application.levelAsked);
		}
		iTween.Tick (frameTime);
		// The countdown clip's event at its end.
		if (Playing && ++clipFrame == clipFrames) {
			// clipFrame rises once per Playing frame. On 3 it is reset to 0 and the end event
			// fires, so the event comes on every third Playing frame.
			clipFrame = 0;
			countdown.gameObject.SendMessage ("OnComplete");
		}
		// A copy is walked, so changes to the list during Update cannot break the loop. Update
		// goes only to active objects' enabled behaviours.
		foreach (GameObject go in objects.ToList ()) {
			if (go.activeSelf) {
				go.SendMessage ("Update", true);
			}
		}
		// Inputs are cleared after all Updates have run, so each press lasts exactly one frame.
		Input.keyDown = null;
		Input.mouseButtonDown = null;
		foreach (GameObject go in objects) {
			string look = Look (go);
			if (!looks.TryGetValue (go, out string last) || last != look) {
				looks [go] = look;
				Console.WriteLine (look);
			}
		}
	}

	static string Look (GameObject go) {
		// A hidden Text named Score showing 1 prints as: Score hidden text "1" scale (1, 1, 1) at
		// (0, 0, 0).
		string look = go.name + (go.activeSelf ? "" : " hidden");
		Image image = go.GetComponent<Image> ();
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer> ();
		Text text = go.GetComponent<Text> ();
		if (image != null) {
			look += " sprite " + image.sprite?.name + " alpha " + image.color.a;
		}
		if (renderer != null) {
			look += " sprite " + renderer.sprite?.name;
		}
		if (text != null) {
			look += " text \"" + text.text + "\"";
		}
		return look + " scale " + go.transform.localScale + " at " + go.transform.localPosition;
	}

	void Load (string level) {
		Console.WriteLine ("== " + level);
		// levelAsked is cleared first, so a LoadLevel made during Awake or Start is picked up by
		// the next Frame.
		Application.levelAsked = null;
		Application.loadedLevelName = level;
		// Dropping the old scene's tweens keeps their finish actions and oncomplete messages away
		// from objects that are no longer in the scene.
		iTween.Stop ();
		objects.Clear ();
		looks.Clear ();
		main = null;
		countdown = null;
		clipFrame = 0;

		Camera.main = Add<Camera> ("Main Camera");
		Camera.main.gameObject.AddComponent<AudioSource> ();
		click = Add<ClickManage> ("ClickManage");
		click.soundon = new Sprite { name = "soundon" };
		click.soundoff = new Sprite { name = "soundoff" };
		click.SoundBtn = Add<Image> ("SoundButton");
		click.tut = Add<Image> ("HowToPlay").gameObject;
		// Any name other than "Game" gets only the shared objects above.
		if (level == "Game") {
			BuildGame ();
		}
		// Every object gets Awake before any object gets Start.
		objects.ForEach (go => go.SendMessage ("Awake"));
		objects.ForEach (go => go.SendMessage ("Start"));
	}

	void BuildGame () {
		main = Add<Main> ("Main");
		// The count of files in Resources/img_2 beside the program. Directory.GetFiles throws if
		// that folder is missing.
		main.numSprites = Resources.LoadAll<Sprite> ("img_2").Length;
		main.speed = 0.2f;
		main.faceLeft = Add<Image> ("FaceLeft");
		main.faceRight = Add<Image> ("FaceRight");
		main.windowsLeft = Add<Image> ("WindowLeft").gameObject;
		main.windowsRight = Add<Image> ("WindowRight").gameObject;
		// The buttons wait for the first round; the tap-to-start panel covers them until then.
		main.Le = Add<Button> ("Left");
		main.Ri = Add<Button> ("Right");
		main.Le.enabled = main.Ri.enabled = false;
		main.GOOD = Add<Image> ("Good");
		main.GOOD.rectTransform.localScale = new Vector3 (0, 0, 1);
		main.GameOver = Add<Image> ("GameOver").gameObject;
		// The panel starts 1000 units up, and the tests expect it to stay there until a wrong
		// answer.
		main.GameOver.transform.localPosition = new Vector3 (0, 1000, 0);
		main.score = Add<Text> ("Score");
		main.best = Add<Text> ("Best");
		main.quizLeft = new List<int> ();
		main.quizRight = new List<int> ();

		CountdownControl control = Add<CountdownControl> ("Countdown");
		// This one Animator is what Playing watches, and it is also handed to Tutorial as ami.
		countdown = control.gameObject.AddComponent<Animator> ();
		control.panel = Add<Image> ("CountdownPanel").gameObject;
		control._mainscipt = main;

		Tutorial tutorial = Add<Tutorial> ("Tutorial");
		tutorial.mainscript = main;
		tutorial.Tut = Add<Image> ("TapToStart").gameObject;
		tutorial.ami = countdown;

		ScoreManagerScript digits = Add<ScoreManagerScript> ("ScoreDigits");
		// Sprite i is named after digit i, so an index into numberSprites matches the digit it
		// draws.
		digits.numberSprites = Enumerable.Range (0, 10).Select (i => new Sprite { name = i.ToString () }).ToArray ();
		digits.Units = Add<SpriteRenderer> ("Units");
		digits.Tens = Add<SpriteRenderer> ("Tens");
		digits.Hundreds = Add<SpriteRenderer> ("Hundreds");
	}

	T Add<T> (string name) where T : Component, new () {
		// Every object of a scene is made here. Adding it to objects is what gets it updated and
		// printed.
		GameObject go = new GameObject (name);
		objects.Add (go);
		return go.AddComponent<T> ();
	}
}
