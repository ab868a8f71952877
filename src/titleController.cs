/*
 * Keeps the screen awake and starts a BGM track on the title screen. Each goto method plays a
 * sound and then hands its scene name to transitionManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class titleController : MonoBehaviour {
	public int bgmNum;
	public string mainSceneName = "main";
	public string prologSceneName = "prolog";
	public int soundNum = 3;

	private audioManager am;

	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {
		// Throws unless the scene has a GameObject named audioManager that carries an audioManager
		// component.
		am = GameObject.Find ("audioManager").GetComponent<audioManager> ();
		am.playBGM (bgmNum);
	}

	public void gotoMain () {
		am.playSound (soundNum);
		transitionManager.LoadScene (mainSceneName);
	}

	public void gotoProlog () {
		am.playSound (soundNum);
		transitionManager.LoadScene (prologSceneName);
	}
}
