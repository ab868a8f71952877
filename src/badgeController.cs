using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Count of new messages on the messenger button; hidden at 0.
/// </summary>
public class badgeController : MonoBehaviour {

    [SerializeField]
    Text badgeNumText;

    public void setBadgeNum(int num) {
        badgeNumText.text = num.ToString();
        gameObject.SetActive(num > 0);
    }
}
