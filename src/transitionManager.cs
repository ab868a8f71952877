/*
 * Fades the screen to black, loads the requested scene at full black, then fades back and destroys
 * itself. LoadScene creates a single persistent instance, and calls made while it exists are
 * ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class transitionManager : MonoBehaviour
{

	public static transitionManager instance;
	private string sceneName;
	private Texture2D tex;
	private float alpha;
	private Rect rect;
	private bool loaded;

	public static void LoadScene(string level) {
		if (instance == null) {
			instance = new GameObject ("MyFade").AddComponent<transitionManager> ();
			DontDestroyOnLoad (instance);
			instance.sceneName = level;
		}
	}

	void Awake ()
	{
		tex = Texture2D.whiteTexture;
		alpha = 0.0f;
		rect = new Rect (0, 0, Screen.width, Screen.height);
		loaded = false;
	}

	void Update ()
	{
		// Alpha moves 4 per second, so each fade takes about 0.25 seconds.
		alpha += (loaded) ? -Time.deltaTime * 4 : Time.deltaTime * 4;
		if (alpha >= 1) {
			// An empty name fades out and back without loading anything.
			if (sceneName != string.Empty) {
				SceneManager.LoadScene (sceneName);
			}
			loaded = true;
		}
		// Once destroyed, instance compares equal to null, so LoadScene works again.
		if (loaded && alpha < 0.0f) {
			Destroy (this.gameObject);
		}
	}

	void OnGUI ()
	{
		GUI.color = new Color (0, 0, 0, alpha);
		GUI.DrawTexture (rect, tex);
	}
}
