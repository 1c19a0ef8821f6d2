/*
 * Sets up the public chat channel and routes its events into the UI. Awake starts the backend with
 * ChatHandlers as its callback; ChatHandlers wires the session-list, join, leave, chat and
 * exception events to the participant and chat scrolls, then calls Init on the sibling
 * MyChannelListScript. Incoming messages are masked with a local banned-word list, added to the
 * chat scroll, and echoed in a single pooled top banner. Chat is polled every frame.
 */
using System;
using System.Collections.Generic;
using BackEnd;
using BackEnd.Chat;
using UnityEngine;

public class MyChatMgrUI : SingletonMonoBehaviour<MyChatMgrUI>
{
    private MyChannelListScript connect;
    private SessionId mPublicSessionId; // 특정 사용자 채팅을 위한 Session Id
    private ChatItem chatItem; // 채팅 아이템

    public MyChatItemUI topChatUI;
    public Transform topparent;
    private MyChatItemUI topobj;
    List<string> list = new List<string>();   // 채팅금지['단어'] 리스트//

    List<MyChatListUserUI> userlist = new List<MyChatListUserUI>();

    void Awake()
    {
        // MyChannelListScript must sit on the same GameObject; ChatHandlers calls Init on it.
        this.connect = GetComponent<MyChannelListScript>();

        // ChatHandlers is passed as the initialization callback, so the handlers are registered
        // only when the backend invokes it.
        Backend.Initialize(ChatHandlers);
        // The banned-word list is only read inside OnChat when a message arrives.
        list.Add("섹");
        list.Add("좆");
        list.Add("털");
        list.Add("노무현");
        list.Add("뇌물현");
        list.Add("문제인");
        list.Add("문재앙");
        list.Add("보지");
        list.Add("자지");
        list.Add("장애인");
        list.Add("병신");
        list.Add("애미");
        list.Add("씨발");
        list.Add("씨1발");
        list.Add("시발");
        list.Add("새끼");
        list.Add("엿");
        list.Add("꺼져");
        list.Add("지랄");
        list.Add("시바");
        list.Add("염병");
        list.Add("신발");
        list.Add("빌어먹을");
        list.Add("ㅗ");
        list.Add("ㅗㅗ");
        list.Add("ㅅㅂ");
        list.Add("망겜");
        list.Add("핵");
        list.Add("에미창년");
    }

    void ChatHandlers()
    {
        var chatScroll = MyChatScroll.Instance();
        var participantsScroll = MyChatParticipantsScroll.Instance();
        // A full session list replaces the participant model, and the UI is rebuilt from it.
        Backend.Chat.OnSessionListInChannel = args =>
        {

            participantsScroll.public_participants.Clear();
            foreach (var i in args.SessionList)
            {
                participantsScroll.public_participants.Add(i);
            }
            participantsScroll.PublicPopulateList();
          

        };

        Backend.Chat.OnJoinChannel = args =>
        {
            if (args.ErrInfo == ErrorInfo.Success)
            {
                // The Contains check keeps a repeated join event from adding a duplicate session
                // or row.
                if (!participantsScroll.public_participants.Contains(args.Session))
                {
                    participantsScroll.public_participants.Add(args.Session);
                    participantsScroll.PublicPopulate(args.Session);
                }
            }
        };

        Backend.Chat.OnLeaveChannel = args =>
        {
            participantsScroll.PublicDePopulate(args.Session);
            // A remote session leaving only removes its row; the local user leaving also closes
            // modals and resets the tab.
            if (!args.Session.IsRemote)   // 본인이 나간 거면 ...
            {
                try
                {
                    ParticipantsModal.Instance().CloseAll();
                }
                finally
                {
                    ChatScript.Instance().PublicTab.isOn = true;
                }
            }
        };



        // 공개채팅채널의 모든 메세지는 여기로 수신됩니다.
        Backend.Chat.OnChat = args =>
        {
            if (args.ErrInfo == ErrorInfo.Success)
            {
                String txt = args.Message;
                // Each match collapses to a single '*' whatever its length, so a two-character
                // word becomes one '*'.
                for(int i = 0; i < list.Count; i++)
                {
                    txt = txt.Replace(list[i], "*");
                }

                chatItem = new ChatItem(args.From, args.From.NickName, txt, args.From.IsRemote);
                chatScroll.PopulatePublicChat(chatItem);


                // Only one banner item exists at a time, because the previous one is returned to
                // the pool before a new one is taken.
                if (topobj != null)
                {
                    ObjectPool pool = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChatItem();
                    pool.ReleaseObject(topobj.gameObject);
                }

                {
                    ObjectPool pool = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChatItem();
                    var obj = pool.GetObject();
                    obj.transform.SetParent(topparent, false);
                    topobj = obj.GetComponent<MyChatItemUI>();
                    topobj.Set(args.From.NickName, txt, true);

                }
            }
        };



        Backend.Chat.OnException = (Exception e) =>
        {
            Debug.LogError(e);
        };

        connect.Init();
    }

    public void Poll()
    {
        Backend.Chat.Poll();
    }

    void Update()
    {
        Backend.Chat.Poll();
    }
    void OnApplicationQuit()
    {
        
        // The channel is left only if the flag shows it was joined.
        if(GameOption.Instance.isJoinChannel)
            Backend.Chat.LeaveChannel(ChannelType.Public);
    }
}
