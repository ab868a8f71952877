using UnityEngine;

/// <summary>
/// The level buttons' panel; each call only fires an Animator trigger.
/// </summary>
public class buttonPanelController : MonoBehaviour {

    public Animator thisAnimator;

    public void fadeInButtonPanel() {
        thisAnimator.SetTrigger("fadeIn");
    }
    public void fadeOutButtonPanel() {
        thisAnimator.SetTrigger("fadeOut");
    }
}
