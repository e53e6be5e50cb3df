/*
 * Runs one memory round per level. NewLevel fills quizLeft and quizRight with sprite indices so
 * that one side has fewer distinct faces, and ketqua records the correct answer. An iTween chain
 * of WindowsStart, WindowsClose and WindowsDone shows the faces one at a time until currentLevel
 * faces have played, then enables both buttons. Onclick checks the answer: Right raises the score
 * and level and lets Hoantat start the next round, while Wrong shows GameOver and stores the best
 * score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour {

	public Sprite[] sprites;
	public int numSprites;

	public Image face;
	public Image faceLeft;
	public Image faceRight;
	public int[] arr;

	public GameObject windows;
	public GameObject windowsLeft;
	public GameObject windowsRight;

	public float speed;

	public List<int> quizLeft;
	public List<int> quizRight;
	public int currentface;
	public int currentLevel;
	private int ketqua;

	public int limit;
	public int count;

	public Button Le;
	public Button Ri;

	public Image GOOD;

	public GameObject GameOver;

	public Text score;
	public Text best;

	void Awake () {
		// Loads all sprites under Resources "img_2"; the quiz entries index into this array.
		sprites = Resources.LoadAll<Sprite> ("img_2");
	}
	// Use this for initialization
	void Start () {
		Const.score = 0;
		Const.currentPeople = 3;
		Const.speedDoor = 1f;
		// currentLevel is both the difficulty and the number of faces per side in a round.
		currentLevel = Const.currentPeople;

		// limit is how many correct answers raise the level; the first raise comes after one.
		limit = 1;
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NewLevel(int numberTurn){
		currentface = 0;
		Le.enabled = false;
		Ri.enabled = false;
		quizLeft.Clear ();
		quizRight.Clear ();
		ketqua = Random.Range (1, 3);

		if (currentLevel < 8) {
			// Each side draws numberTurn distinct indices, so this retry loop only ends if
			// numSprites is at least numberTurn.
			for (int i = 0; i < numberTurn; i++) {
				int numRand = Random.Range (0, numSprites);
				while (quizLeft.Contains (numRand)) {
					numRand = Random.Range (0, numSprites);
				}
				quizLeft.Add (numRand);
			}

			for (int i = 0; i < numberTurn; i++) {
				int numRand = Random.Range (0, numSprites);
				while (quizRight.Contains (numRand)) {
					numRand = Random.Range (0, numSprites);
				}
				quizRight.Add (numRand);
			}

			int xacsuat = Random.Range (1, 4);
			// ketqua is 1 or 2. A value of 2 alters the left side and 1 alters the right, so
			// ketqua 1 means the left has more distinct faces and ketqua 2 means the right does.
			if(ketqua==2){
				int numren = Random.Range (0, quizLeft.Count);
				if (xacsuat == 0) {
					quizLeft [numren] = -1;
				} else{
					// A copy of another entry takes this slot, so the side loses one distinct
					// face: [4,9,2] with numren 1 becomes [4,4,2] or [4,2,2].
					quizLeft.RemoveAt (numren);
					quizLeft.Insert (numren, quizLeft [Random.Range (0, quizLeft.Count)]);
				}
			}else{
				int numren = Random.Range (0, quizRight.Count);
				if (xacsuat == 0) {
					quizRight [numren] = -1;
				} else {
					quizRight.RemoveAt (numren);
					quizRight.Insert (numren, quizRight [Random.Range (0, quizRight.Count)]);
				}
			}

		} else {
			// From level 8 the sides differ by one or two distinct faces. With numberTurn 8, the
			// side matching ketqua gets 7 or 6 distinct faces and the other side gets 1 or 2
			// fewer.
			int randvitriketqua = numberTurn - Random.Range (1, 3);
			int diemmottrencuoi = randvitriketqua - Random.Range (1,3);

			if (ketqua == 1) {
				quizLeft = genList (numberTurn, randvitriketqua);
				quizRight = genList (numberTurn, diemmottrencuoi);
			}else {
				quizRight = genList (numberTurn, randvitriketqua);
				quizLeft = genList (numberTurn, diemmottrencuoi);
			}
		}

		faceLeft.sprite = sprites[quizLeft[0]];
		faceRight.sprite = sprites [quizRight [0]];

		WindowsStart ();
	}
		
	//windows
	void WindowsStart(){
		// Only the left tween carries the callback, so the left window paces the chain; both
		// tweens last speed seconds.
		iTween.ScaleTo (windowsLeft, iTween.Hash("x", 1, "y", 0.01f, "time", speed,
			"oncomplete", "WindowsClose", "oncompletetarget", gameObject));
		iTween.ScaleTo (windowsRight, iTween.Hash("x", 1, "y", 0.01f, "time", speed));
	}

	void WindowsClose(){
		
		iTween.ScaleTo (windowsLeft, iTween.Hash("x", 1, "y", 1, "time", speed, "oncomplete", "WindowsDone", "oncompletetarget", gameObject));
		iTween.ScaleTo (windowsRight, iTween.Hash("x", 1, "y", 1, "time", speed));
	}

	void WindowsDone(){
		currentface++;

		if (currentface < currentLevel) {
			int numLeft = quizLeft [currentface];
			int numRight = quizRight [currentface];
			if (numLeft > -1) {
				faceLeft.color = new Color (255, 255, 255, 255);
				faceLeft.sprite = sprites[numLeft];
			} else {
				faceLeft.color = new Color (255, 255, 255, 0);
			}
			if (numRight > -1) {
				faceRight.color = new Color (255, 255, 255, 255);
				faceRight.sprite = sprites [numRight];
			} else {
				faceRight.color = new Color (255, 255, 255, 0);
			}

			WindowsStart ();
		} else {
			Le.enabled = true;
			Ri.enabled = true;
		}
	}

	public void Onclick(int traloi){
		// One answer a round: NewLevel's faces turn the buttons on again.
		Le.enabled = false;
		Ri.enabled = false;
		if (traloi == ketqua) {
			Debug.Log ("Chuan :)");
			Right ();
		} else {
			Wrong();
		}
	}

	void Right(){
		count++;
		Const.score++;
		// Below level 9, the level rises after limit correct answers and limit is redrawn as 2 to
		// 4, so the first correct answer moves 3 to 4. At 9 or more, the level drops back to 7 or
		// 8.
		if (currentLevel < 9) {
			if (count == limit) {
				count = 0;
				limit = Random.Range (2, 5);
				currentLevel++;
			} 
		} else {
			currentLevel = Random.Range (7, 9);
		}
		
		iTween.FadeTo (GOOD.gameObject, iTween.Hash ("a", 0, "time", 1));
		iTween.ScaleTo (GOOD.gameObject, iTween.Hash ("x", 1, "y", 1, "time", 1,
			"oncomplete", "Hoantat", "oncompletetarget", gameObject));
	}
	//tao genlist
	List<int> genList(int turn, int animals){
		// Returns turn entries holding exactly animals distinct indices: first animals unique
		// draws, then copies of existing entries inserted at random positions.
		List<int> newList = new List<int> ();
		for (int i = 0; i < animals; i++) {
			int numRand = Random.Range (0, numSprites);
			while (newList.Contains (numRand)) {
				numRand = Random.Range (0, numSprites);
			}
			newList.Add (numRand);
		}

		for (int i = 0; i < turn - animals; i++) {
			int numRand = newList [Random.Range (0, newList.Count)];
			newList.Insert (Random.Range (0, newList.Count), numRand);
		}

		return newList;	
	}

	void Hoantat(){
		GOOD.rectTransform.localScale = new Vector3 (0, 0, 1);

		NewLevel (currentLevel);
	}

	void Wrong(){
		iTween.MoveTo (GameOver, iTween.Hash ("x", 0, "y", 96, "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
		// The best score persists in PlayerPrefs under "best"; a new record also tints the label
		// yellow.
		int _best = PlayerPrefs.GetInt ("best", 0);
		if (Const.score > _best) {
			_best = Const.score;
			best.color = new Color(1f, 0.92f, 0.016f);
			PlayerPrefs.SetInt ("best", _best);
		}
		score.text = Const.score.ToString();
		best.text = string.Format("Best: {0}", _best);
	}

	public void Replay(){
		Application.LoadLevel ("Game");
	}

	public void Menu(){
		Application.LoadLevel ("Menu");
	}
}
