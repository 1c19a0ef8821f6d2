using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The public chat list. Each line is a pooled MyChatItemUI; past maxCount lines the oldest goes
/// back to the pool.
/// </summary>
public class MyChatScroll : MonoBehaviour
{
    public RectTransform publicContent;
    public int maxCount = 50;
    static MyChatScroll chatScroll;

    List<MyChatItemUI> lines = new List<MyChatItemUI>();

    public static MyChatScroll Instance()
    {
        if (!chatScroll)
        {
            chatScroll = FindObjectOfType(typeof(MyChatScroll)) as MyChatScroll;
            if (!chatScroll)
            {
                Debug.LogError("There needs to be one active MyChatScroll script on a GameObject in your scene.");
            }
        }
        return chatScroll;
    }

    public void PopulatePublicChat(ChatItem item)
    {
        ObjectPool pool = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChatItem();
        GameObject obj = pool.GetObject();
        obj.transform.SetParent(publicContent.transform, false);
        // Newest line last, at the bottom of the list.
        obj.transform.SetAsLastSibling();
        MyChatItemUI ui = obj.GetComponent<MyChatItemUI>();
        ui.Set(item.nickname, item.contents);
        lines.Add(ui);

        if (lines.Count > maxCount)
        {
            pool.ReleaseObject(lines[0].gameObject);
            lines.RemoveAt(0);
        }
    }
}
