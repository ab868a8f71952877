/*
 * Sets one named Animator trigger per call; which transition plays is up to the controller
 * assigned to thisAnimator.
 */
using UnityEngine;

public class messengerPanelController : MonoBehaviour {

    public Animator thisAnimator;

    public void fadeInPanel() {
        thisAnimator.SetTrigger("fadeIn");
    }
    public void fadeOutPanel() {
        thisAnimator.SetTrigger("fadeOut");
    }
    public void showPanel() {
        thisAnimator.SetTrigger("show");
    }
    public void hidePanel() {
        thisAnimator.SetTrigger("hide");
    }
}
