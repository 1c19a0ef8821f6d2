/*
 * Labels one user in the chat user list. The label shows nick, but GetName returns the separate
 * session nickname given to Set. ReleaseObject returns the object to the chat-list-user pool.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyChatListUserUI : MonoBehaviour
{
    private Text nameStr;
    private string sessionNick;
    private void Awake()
    {
        nameStr = GetComponent<Text>();
    }

    public void Set(string nick, string _sessionNick)
    {
        nameStr.text = nick;
        sessionNick = _sessionNick;
    }

    public string GetName()
    {
        return sessionNick;
    }

    public void ReleaseObject()
    {
        ObjectPool o = ObjectPoolMgr.Instance.GetChatListUser();
        o.ReleaseObject(this.gameObject);
    }
}
