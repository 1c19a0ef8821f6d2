/*
 * Shows one pooled chat line. Set reads the message: anything after a '|' is a payload, either
 * "ITEM,index,parts,rating" or "PET,index", which TranslateMsg stores in item and type. The
 * visible text is only the part before '|', after a nickname coloured by who sent it. A click in
 * the main scene opens the item info or the pet view, and ReleaseObject returns the line to the
 * chat pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class MyChatItemUI : MonoBehaviour
{
    public Text msgStr;

    private Button btn;
    private MsgType type;
    private ItemInfo item;

    /// <summary>
    /// Measured in UTF-16 bytes, so 128 bytes is 64 ordinary characters.
    /// </summary>
    private int maxLength = 128;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked();  });

        msgStr.text = string.Empty;
    }
    private int GetStringByte(string message)
    {
        // UTF-16 uses two bytes per character, so "hello" counts as 10.
        return Encoding.Unicode.GetByteCount(message);
    }

    void OnClicked()
    {
        // Clicks do nothing outside the main scene.
        if (Main.Instance.GetSceneType() != SceneType.MAIN)
        {
            return;
        }
        switch(type)
        {
            case MsgType.ITEM:
                ItemScript item = Singleton<ScriptMgr>.Instance.GetItem(this.item.parts, this.item.rating, this.item.index);
                UImgr.Instance.SetItemInfo(item, this.item.parts, this.item.rating, 0);
                break;
            case MsgType.PET:
                UImgr.Instance.ShowPet(this.item.index);
                break;
        }
    }

    void TranslateMsg(string message)
    {
        message = string.Format("{0}", message);
        // For "text|ITEM,3,1,2", str[1] splits into ["ITEM","3","1","2"]; Enum.TryParse accepts
        // either enum names or numbers.
        string[] str = message.Split('|');
        if (str.Length > 1)
        {
            string[] token = str[1].Split(',');
            if (token[0].Equals("ITEM"))
            {
                int index;
                ItemParts parts;
                ItemRating rating;
                // If any field is missing or fails to parse, type stays NONE as set by Set, and
                // item is left unchanged.
                if (token.Length > 3
                    && int.TryParse(token[1], out index)
                    && System.Enum.TryParse<ItemParts>(token[2], out parts)
                    && System.Enum.TryParse<ItemRating>(token[3], out rating))
                {
                    item = new ItemInfo();
                    item.index = index;
                    item.parts = parts;
                    item.rating = rating;
                    type = MsgType.ITEM;
                }
            }
            else if (token[0].Equals("PET"))
            {
                int index;
                if (token.Length > 1 && int.TryParse(token[1], out index))
                {
                    item = new ItemInfo();
                    item.index = index;

                    type = MsgType.PET;
                }
            }
        }
    }

    public void Set(string nick, string msg, bool isTop = false)
    {
        type = MsgType.NONE;
        TranslateMsg(msg);
        // TranslateMsg has to run first because it sets type; only item payloads enable the
        // button.
        btn.enabled = type == MsgType.ITEM;

        msg = string.Format("{0}", msg);
        string[] str = msg.Split('|');
        bool isItem = false;
        // Any '|' hides the payload from the display and exempts the message from the length cut
        // below.
        if (str.Length > 1)
        {
            msg = str[0];
            isItem = true;
        }

        // The reserved operator nickname is shown in red, the player's own nickname in green and
        // all others in yellow.
        if (nick.Equals("운영자"))
        {
            nick = string.Format("<color=#ff0000>{0}> </color>", nick);
        }
        else
        {
            if (GameOption.Instance.nick == nick)
            {
                nick = string.Format("<color=#00ff00>{0}> </color> ", nick);
            }
            else
            {
                nick = string.Format("<color=#ffff00>{0}> </color> ", nick);
            }
        }
        // For top messages only, a 100-character text is 200 bytes, which is over 128, so it is
        // cut to its first 64 characters.
        if (isTop && !isItem && this.GetStringByte(msg) > maxLength)
        {
            msg = msg.Substring(0, maxLength / 2);
        }
        msgStr.text = nick + msg;
    }

    public void ReleaseObject()
    {
        ObjectPool o = ObjectPoolMgr.Instance.GetChatItem();
        o.ReleaseObject(this.gameObject);
    }
}
