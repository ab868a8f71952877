/*
 * Drives one heart-unlocked conversation button. Start fills in the sender icon, name and a
 * shortened preview of the last bubble. menuController later calls checkTotalHeartNum, which sets
 * the lock state and, once the button is unlocked, shows the new marker unless an ES2 flag for
 * this chat exists. Clicking hands the bubbles to the chat panel, saves that flag and makes
 * menuController recount the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class mbcHeartVer : MonoBehaviour {

    public Text messageText;
    public Text nameText;
    public RawImage iconRawImage;
    [SerializeField]
    int chatNum;
    [SerializeField]
    string tagName;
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
    bool isNew = true;


    [SerializeField]
    public Bubble[] chats;

    // Use this for initialization
    void Start () {
        mc = menuController.Instance;

        // The flag key follows the sibling index with no offset, e.g. index 2 gives "chat2", so
        // reordering the list's children changes which saved flag each button reads.
        chatNum = transform.GetSiblingIndex();
        tagName = "chat" + chatNum;

        unlockNumText.text = heartNumToUnlock + "個で解放";

        foreach (Bubble b in chats)
            b.fromWho = fromWho;

        iconRawImage.texture = mi.icons[fromWho];
        nameText.text = mi.names[fromWho];

        // Start needs at least one bubble in chats and a fromWho that is a valid index into both
        // mi arrays; the last bubble supplies the preview.
        string tempText = chats[chats.Length - 1].chat;
        if (!chats[chats.Length - 1].isReceived)
            tempText = "あなた：" + tempText;

        // With messageLength 10, a 14-character preview keeps its first 10 characters plus "...";
        // the prefix counts toward the length.
        if(tempText.Length > messageLength)
            messageText.text = tempText.Substring(0, messageLength) + "...";
        else
            messageText.text = tempText;
    }

    public void checkTotalHeartNum() {
        int totalHeartNum = mc.getTotalHeartNum();
        if (totalHeartNum >= heartNumToUnlock)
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
        mc.checkNewMessage();
    }

    public void buttonIsClicked() {
        if (!mc.getChatsIsDisplayed()) {
            mc.setChats(chats);
            mc.fadeInMessage();
            detachNewIcon();
        }
    }

    public bool isNewMessage() {
        // Locked buttons never count as new, even though isNew starts true.
        if (isUnlocked && isNew)
            return true;
        else
            return false;
    }
}
