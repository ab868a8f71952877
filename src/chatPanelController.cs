using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat panel of the messenger: one bubble a chat, received ones with the sender's icon and name.
/// </summary>
public class chatPanelController : MonoBehaviour {

    public Animator thisAnimator;
    [SerializeField]
    messengerIcon mi;
    [SerializeField]
    Transform content;
    [SerializeField]
    GameObject receivedBubble;
    [SerializeField]
    GameObject sentBubble;

    bool chatsIsDisplayed;

    public void fadeInPanel() {
        chatsIsDisplayed = true;
        thisAnimator.SetTrigger("fadeIn");
    }
    public void fadeOutPanel() {
        chatsIsDisplayed = false;
        thisAnimator.SetTrigger("fadeOut");
    }
    public void hidePanel() {
        chatsIsDisplayed = false;
        thisAnimator.SetTrigger("hide");
    }

    /// <summary>
    /// Replaces the bubbles shown. A bubble prefab's own Text holds the chat; a received one has a
    /// child with the icon and a Text for the name.
    /// </summary>
    public void setChats(Bubble[] chats) {
        foreach (Transform t in content)
            Destroy(t.gameObject);

        foreach (Bubble b in chats) {
            GameObject g = Instantiate(b.isReceived ? receivedBubble : sentBubble);
            g.transform.SetParent(content, false);
            g.GetComponent<Text>().text = b.chat;
            if (b.isReceived) {
                RawImage icon = g.GetComponentInChildren<RawImage>();
                icon.texture = mi.icons[b.fromWho];
                icon.GetComponent<Text>().text = mi.names[b.fromWho];
            }
        }
    }

    public bool getChatsIsDisplayed() {
        return chatsIsDisplayed;
    }
}
