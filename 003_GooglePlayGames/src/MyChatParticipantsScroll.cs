/*
 * Keeps the participant list of the public channel and mirrors it as pooled UI rows. The chat
 * manager's events call PublicPopulateList, PublicPopulate and PublicDePopulate.
 * public_participants is the model of sessions, and userlist holds the rows, which are matched by
 * nickname. Every add or remove also resets the header label from the language manager.
 */
using System;
using System.Collections.Generic;
using BackEnd.Chat;
using UnityEngine;
using UnityEngine.UI;

public class MyChatParticipantsScroll : MonoBehaviour
{
    public RectTransform publicContent;
    static MyChatParticipantsScroll participantsScroll;

    internal List<SessionInfo> public_participants = new List<SessionInfo>();

    public Text userCountStr;

    List<MyChatListUserUI> userlist = new List<MyChatListUserUI>();

    /// <summary>
    /// Finds the scene instance on first use and caches it. If none exists, it logs an error and
    /// returns null.
    /// </summary>
    public static MyChatParticipantsScroll Instance()
    {
        if (!participantsScroll)
        {
            participantsScroll = FindObjectOfType(typeof(MyChatParticipantsScroll)) as MyChatParticipantsScroll;
            if (!participantsScroll)
            {
                Debug.LogError("There needs to be one active ChatParticipantsScroll script on a GameObject in your scene.");
            }
        }
        return participantsScroll;
    }

    internal void PublicPopulateList()
    {
        PopulateList(ChannelType.Public);
    }
    /// <summary>
    /// Every existing row is released first, so the rebuild cannot produce duplicate rows.
    /// </summary>
    void PopulateList(ChannelType type)
    {
        RemoveAllListViewItem(type);
        switch (type)
        {
            case ChannelType.Public:
                {
                    foreach (var participant in public_participants)
                    {
                        PublicPopulate(participant);
                    }

                    break;
                }

        }

    }

    internal void PublicPopulate(SessionInfo participant)
    {
        Populate(ChannelType.Public, participant);
    }

    void Populate(ChannelType type, SessionInfo participant)
    {
        // Rows are matched by nickname, so a session whose nickname already has a row adds
        // nothing.
        var ui = userlist.Find(l => l.GetName() == participant.NickName);
        if (!ui)
        {
            string nick = GameOption.Instance.nick;
            if (nick == participant.NickName)
            {
                // The local player's name is shown in green.
                nick = string.Format("<color=#00ff00>{0}</color>", participant.NickName);
            }
            else
            {
                nick = participant.NickName;
            }
            // This check runs after the green one, so for that nickname red replaces green.
            if (participant.NickName.Equals("운영자"))
            {
                nick = string.Format("<color=#ff0000>{0}</color>", participant.NickName);
            }

            ObjectPool pool = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChatListUser();
            var obj = pool.GetObject();
            obj.transform.SetParent(publicContent.transform, false);
            var userUI = obj.GetComponent<MyChatListUserUI>();
            // The first argument is the display text with color markup, and the second is the
            // plain nickname.
            userUI.Set(nick,participant.NickName);
            userlist.Add(userUI);
        }

        // The label is set from the language lookup, not from a count of the list.
        userCountStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("접속목록"));
    }
    internal void PublicDePopulate(SessionInfo participant)
    {

      DePopulate(ChannelType.Public, participant);
    }

    void DePopulate(ChannelType type, SessionInfo participant)
    {
        // Both values stay null for any channel type other than Public, which skips the removal
        // below.
        RectTransform currContent = null;
        List<SessionInfo> currParticipants = null;
        switch(type)
        {
            case ChannelType.Public:
                currContent = publicContent;
                currParticipants = public_participants;

                break;
        }

        // The session must still be in the model. This makes a repeated leave for the same session
        // a no-op.
        if (currParticipants != null && currContent != null && currParticipants.Contains(participant))
        {
            currParticipants.Remove(participant);

            var ui = userlist.Find(l => l.GetName() == participant.NickName);
            if (ui)
            {
                ObjectPool pool = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChatListUser();
                pool.ReleaseObject(ui.gameObject);
                userlist.Remove(ui);
            }
        }        
        // The label is reset even when nothing was removed.
        userCountStr.text = string.Format(
           SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("접속목록"));
    }

    void RemoveAllListViewItem(ChannelType type)
    {
        switch (type)
        {
            case ChannelType.Public:
                // Each row releases itself, and then the tracking list is emptied.
                userlist.ForEach(l => {
                    l.ReleaseObject();
                });
                userlist.Clear();
                break;
        }
    }
}
