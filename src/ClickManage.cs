/*
 * Handles menu and UI buttons. Start restores the saved "Sound" choice to the button sprite and to
 * the main camera's AudioSource volume, soundclick flips that choice and saves it, and OnClick
 * maps button names to scenes. The static Wasplayed outlives scene loads, so once the tutorial has
 * been dismissed, Start hides it again until "back" clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickManage : MonoBehaviour {

	public Sprite soundon;
	public Sprite soundoff;
	public Image SoundBtn;
	public GameObject tut;

	public string Sound_isOn;
	bool soundison;
	public static bool Wasplayed; 

	void Start () {
		Sound_isOn = PlayerPrefs.GetString ("Sound", "on");
		// Any other saved value leaves soundison false, so Setvol mutes.
		switch (Sound_isOn) {

		case "on":
			SoundBtn.sprite = soundon;
			soundison = true;
			break;
		case "off":	
			SoundBtn.sprite = soundoff;
			soundison = false;
			break;
		}
		Setvol (soundison);
		if (Wasplayed) {
			OnClick ("tutorial");
		}
	}
		
	void Update () {
		if (Application.loadedLevelName == "Menu" && Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("Quit Game");
			Application.Quit ();
		}
	}

	public void OnClick(string name){
		switch (name) {
		case "play":
			Application.LoadLevel ("Game");
			break;
		case "replay":
			Application.LoadLevel ("Game");
			break;
		case "back":
			Wasplayed = false;
			Application.LoadLevel ("Menu");
			break;
		case "tutorial":
			tut.SetActive (false);
			ClickManage.Wasplayed = true;
			break;
		}
	}

	public void soundclick(){
		// The sprite, not soundison, picks which way the toggle goes.
		if (SoundBtn.sprite == soundon) {
			SoundBtn.sprite = soundoff;
			PlayerPrefs.SetString ("Sound", "off");
			soundison = false;
		} else {
			SoundBtn.sprite = soundon;
			PlayerPrefs.SetString ("Sound", "on");
			soundison = true;
		}
		Setvol (soundison);
	}

	void Setvol(bool on){
		if (on) {
			Camera.main.GetComponent<AudioSource> ().volume = 1;
		} else {
			Camera.main.GetComponent<AudioSource> ().volume = 0;
		}
	}
}
