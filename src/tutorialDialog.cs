/*
 * Closing spawns nextDialog, if it is set, under messageCanvas and then destroys this dialog,
 * chaining one dialog to the next.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialDialog : MonoBehaviour {

	public Transform messageCanvas;
	public GameObject nextDialog;

	public void closeDialog () {
		if (nextDialog != null) {
			GameObject newDialog = Instantiate (nextDialog);
			newDialog.transform.SetParent (messageCanvas, false);
		}

		Destroy (this.gameObject);
	}
}
