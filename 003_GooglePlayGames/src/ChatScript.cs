using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat window's tabs. PublicTab is turned back on when this client leaves its channel.
/// </summary>
public class ChatScript : MonoBehaviour
{
    public Toggle PublicTab;
    static ChatScript chatScript;

    public static ChatScript Instance()
    {
        if (!chatScript)
        {
            chatScript = FindObjectOfType(typeof(ChatScript)) as ChatScript;
            if (!chatScript)
            {
                Debug.LogError("There needs to be one active ChatScript script on a GameObject in your scene.");
            }
        }
        return chatScript;
    }
}
