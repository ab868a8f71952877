using UnityEngine;

/// <summary>
/// Effect shown on an object that stands on a goal.
/// </summary>
public class effectController : MonoBehaviour {

    public Animator thisAnimator;
    [SerializeField]
    int effectSoundNum = 4;

    public void playSound() {
        activateWithNoSound();
        GameObject.Find("audioManager").GetComponent<audioManager>().playSound(effectSoundNum);
    }

    public void activateWithNoSound() {
        thisAnimator.SetTrigger("show");
    }
}
