using UnityEngine;

public class CountdownControl : MonoBehaviour
{
	public GameObject panel;
	public Main _mainscipt;

	/// <summary>
	/// Called at the end of the countdown animation; starts the first round at the current level.
	/// </summary>
	public void OnComplete ()
	{
		// Disable the Animator component when the animation is done
		
		// Feel free to add additional things here that you want to 
		// occur when your animation completes
		GetComponent<Animator>().enabled = false;
		panel.SetActive(false);

		// The panel is hidden first so it does not cover the windows during play.
		_mainscipt.NewLevel(_mainscipt.currentLevel);
	}
}
