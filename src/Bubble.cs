using System;

/// <summary>
/// One chat line of a message; fromWho indexes messengerIcon's icons and names.
/// </summary>
[Serializable]
public class Bubble {
    public string chat;
    public bool isReceived;
    public int fromWho;
}
