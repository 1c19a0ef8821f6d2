/*
 * Sends public chat messages from an input field and clips overly long text before sending.
 */
using BackEnd;
using BackEnd.Chat;
using UnityEngine;
using UnityEngine.UI;

public class MyChatScript : MonoBehaviour
{
    public InputField publicMessage;
    public Button btn;
    /// <summary>
    /// The limit is in UTF-16 bytes, as counted by GetStringByte, so 225 bytes is about 112
    /// characters.
    /// </summary>
    int maxLength = 225;
 

    void Awake()
    {
        btn.onClick.AddListener(PublicChat);
    }

    public void Init()
    {

        Backend.Chat.SetFilterUse(true);
        Backend.Chat.SetFilterReplacementChar('*');
    }
 
    public void PublicChat()
    {
        if (Backend.IsInitialized)
        {
            string message = publicMessage.text;

            if (GetStringByte(message) > maxLength)
            {
                // For example, 120 characters count as 240 bytes, which is over 225, so the text
                // is cut to 112 characters (224 bytes).
                message = message.Substring(0, maxLength / 2);
            }

            if (message.Length > 0)
            {
                Backend.Chat.ChatToChannel(ChannelType.Public, message);
            }
        }

        // The field is cleared even when nothing was sent.
        publicMessage.text = string.Empty;
    }

    private int GetStringByte(string message)
    {
        return System.Text.Encoding.Unicode.GetByteCount(message);
    }

    public void LeavePublicChannel()
    {
        Backend.Chat.LeaveChannel(ChannelType.Public);
    }
}
