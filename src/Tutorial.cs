/*
 * Keeps Main and the animator disabled behind a tutorial overlay until the first left mouse click
 * hides the overlay.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public Main mainscript;
	public GameObject Tut;
	public Animator ami;

	// Use this for initialization
	void Start () {
		mainscript.enabled = false;
		ami.enabled = false;
		Tut.SetActive (true);
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (0) && Tut.activeSelf) {
			Tut.SetActive (false);
			ami.enabled = true;
			mainscript.enabled = true;
		}
	}
}
