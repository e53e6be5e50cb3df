// A small working replacement for the iTween tween library, written from Main's calls: a tween
// runs while the host's frames pass its time, then leaves its end value on the target and calls
// oncomplete by name. Easing is not drawn; the end value is the same.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween {
	public enum EaseType { easeOutElastic }

	static readonly List<iTween> tweens = new List<iTween> ();
	GameObject target;
	Hashtable args;
	Action finish;
	float timeLeft;

	public static bool Running {
		get { return tweens.Count > 0; }
	}

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Run (target, args, () => target.transform.localScale = To (target.transform.localScale, args));
	}

	// Objects have no parents here, so a local and a world position are the same.
	public static void MoveTo (GameObject target, Hashtable args) {
		Run (target, args, () => target.transform.localPosition = To (target.transform.localPosition, args));
	}

	public static void FadeTo (GameObject target, Hashtable args) {
		Run (target, args, () => target.GetComponent<Image> ().color.a = Convert.ToSingle (args ["a"]));
	}

	public static void Stop () {
		tweens.Clear ();
	}

	// Called by the host once a frame.
	public static void Tick (float seconds) {
		List<iTween> done = tweens.FindAll (tween => (tween.timeLeft -= seconds) <= 0);
		tweens.RemoveAll (done.Contains);
		done.ForEach (tween => tween.finish ());
		foreach (iTween tween in done) {
			if (tween.args ["oncomplete"] != null) {
				((GameObject)(tween.args ["oncompletetarget"] ?? tween.target)).SendMessage ((string)tween.args ["oncomplete"]);
			}
		}
	}

	static void Run (GameObject target, Hashtable args, Action finish) {
		tweens.Add (new iTween { target = target, args = args, finish = finish, timeLeft = Convert.ToSingle (args ["time"]) });
	}

	static Vector3 To (Vector3 from, Hashtable args) {
		return new Vector3 (Value (args, "x", from.x), Value (args, "y", from.y), Value (args, "z", from.z));
	}

	static float Value (Hashtable args, string key, float from) {
		return args [key] == null ? from : Convert.ToSingle (args [key]);
	}
}
