using UnityEngine;
using System;

// A class to store digit sprites which will be displayed to the number of the score
public class ScoreManagerScript : MonoBehaviour {

	public Sprite[] numberSprites;		// Array to store sprite component which are digits for numbers
	
	public SpriteRenderer Units;
	public SpriteRenderer Tens;
	public SpriteRenderer Hundreds;

	public static int Score { get; set; }	// A property to store the score

	int previousScore = -1;		// Variable to keep track of previous score to identify the change in score


	// Use this for initialization
	void Start () {
		// Game object used to display only units digit by default
		Tens.gameObject.SetActive (false);
		Hundreds.gameObject.SetActive (false);
		// Game Object to display tens and hundreds digits when the change is necessary
	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors Const.score each frame; previousScore is never updated, so the sprites are
		// rewritten every frame.
		Score = Const.score;
		// Check if the score has changed before changing the sprite
		if (previousScore != Score) {
			if (Score < 10) {
				// numberSprites must hold ten digit sprites indexed 0-9; a score of 1000 or more
				// would index past them.
				Units.sprite = numberSprites [Score];
				// Change the digit sprite when score is less than 10
			} else if (Score >= 10 && Score < 100) {
				// Enable the Tens object when the score if btw 10 and 100
				Tens.gameObject.SetActive (true);
				Tens.sprite = numberSprites [Score / 10];
				Units.sprite = numberSprites [Score % 10];
			} else if (Score >= 100) {
				// Enable the Hundreds, Tens and Units to display the score
				Hundreds.gameObject.SetActive (true);
				Hundreds.sprite = numberSprites [Score / 100];
				// E.g. 257: hundreds 2, temp 57, tens 5, units 7.
				int temp = Score % 100;
				Tens.sprite = numberSprites [temp / 10];
				Units.sprite = numberSprites [temp % 10];
			}
		}
	}
}
