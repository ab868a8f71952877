/*
 * Star-unlocked conversation button with the same preview, lock, new-marker and click flow as the
 * heart version. Here checkTotalStarNum compares menuController's star total with starNumToUnlock,
 * and Start also shows a fixed date string.
 */
using UnityEngine;
using UnityEngine.UI;

public class messengerButtonController : MonoBehaviour {

    public Text messageText;
    public Text nameText;
    public Text dateText;
    public RawImage iconRawImage;
    public int starNum;
    [SerializeField]
    int chatNum;
    [SerializeField]
    string tagName;
    [SerializeField]
    int starNumToUnlock;
    [SerializeField]
    int heartNumToUnlock;
    [SerializeField]
    bool isUnlocked;

    [SerializeField]
    Button thisButton;
    [SerializeField]
    GameObject lockPanel;
    [SerializeField]
    GameObject newIconImage;
    [SerializeField]
    Text unlockNumText;

    menuController mc;

    [SerializeField]
    messengerIcon mi;
    [SerializeField]
    int fromWho;
    [SerializeField]
    int messageLength;
    [SerializeField]
    string date;
    [SerializeField]
    bool isNew = true;


    [SerializeField]
    public Bubble[] chats;

    // Use this for initialization
    void Start () {
        mc = menuController.Instance;

        // Keys are one-based here: the child at index 0 reads and writes "flagData?tag=chat1".
        chatNum = transform.GetSiblingIndex() + 1;
        tagName = "chat" + chatNum;

        unlockNumText.text = starNumToUnlock + "個で解放";

        foreach (Bubble b in chats)
            b.fromWho = fromWho;

        iconRawImage.texture = mi.icons[fromWho];
        nameText.text = mi.names[fromWho];
        
        // Start needs at least one bubble in chats and a fromWho valid for both mi arrays; the
        // last bubble supplies the preview, prefixed when it was not received.
        string tempText = chats[chats.Length-1].chat;
        if (!chats[chats.Length - 1].isReceived)
            tempText = "あなた：" + tempText;

        // With messageLength 10, a 14-character preview becomes its first 10 characters plus
        // "...".
        if (tempText.Length > messageLength)
            messageText.text = tempText.Substring(0, messageLength) + "...";
        else
            messageText.text = tempText;

        dateText.text = date;
    }

    public void checkTotalStarNum() {
        int totalStarNum = mc.getTotalStarNum();
        if (totalStarNum >= starNumToUnlock)
            unlockThisButton(true);
        else
            unlockThisButton(false);
    }

    public void unlockThisButton(bool unlock) {
        isUnlocked = unlock;
        thisButton.interactable = unlock;
        lockPanel.SetActive(!unlock);
        if (unlock)
            showNewIcon();
    }

    public void showNewIcon() {
        // An existing flag means the chat was opened before. This method only switches the marker
        // on, never off, so detachNewIcon is what hides it.
        if (ES2.Exists("flagData?tag=" + tagName)) {
            isNew = false;
        } else {
            newIconImage.SetActive(true);
            isNew = true;
        }
    }

    public void detachNewIcon() {
        ES2.Save<int>(1, "flagData?tag=" + tagName);
        newIconImage.SetActive(false); 
        isNew = false;
        // The flag is saved before the recount, and the recount calls showNewIcon on every
        // unlocked button, so this one must already read as seen.
        mc.checkNewMessage();
    }
    
    public void buttonIsClicked() {
        // Ignored while a chat is already on screen; setChats runs before fadeInMessage so the
        // panel opens on this conversation.
        if (!mc.getChatsIsDisplayed()) {
            mc.setChats(chats);
            mc.fadeInMessage();
            detachNewIcon();
        }
    }

    public bool isNewMessage() {
        if (isUnlocked && isNew)
            return true;
        else
            return false;
    }
}
