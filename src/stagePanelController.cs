/*
 * Fires fade and show/hide triggers on a stage panel's Animator, with isShown gating each pair so
 * that a trigger fires only on a real change.
 */
using UnityEngine;

public class stagePanelController : MonoBehaviour {

	public int stageNum;
	public Animator thisAnimator;

	[SerializeField]
	private bool isShown;

	// Use this for initialization
	public void OnEnable () {
		// Enabling counts as shown, so a fadeIn or show right after enabling fires nothing.
		isShown = true;
	}
	
	public void fadeInStagePanel () {
		if (!isShown) {
			isShown = true;
			thisAnimator.SetTrigger ("fadeIn");
		}
	}

	public void fadeOutStagePanel () {
		if (isShown) {
			isShown = false;
			thisAnimator.SetTrigger ("fadeOut");
		}
	}

	public void showStagePanel () {
		if (!isShown) {
			isShown = true;
			thisAnimator.SetTrigger ("show");
		}
	}

	public void hideStagePanel () {
		if (isShown) {
			isShown = false;
			thisAnimator.SetTrigger ("hide");
		}
	}

	/// <summary>
	/// Ignores isShown and always fires show.
	/// </summary>
	public void forceShowStagePanel () {
		isShown = true;
		thisAnimator.SetTrigger ("show");
	} 

	public void deactivateStagePanel () {
		this.gameObject.SetActive (false);
	}

	public int getStageNum () {
		return stageNum;
	}

}
