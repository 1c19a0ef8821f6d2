/*
 * Wraps two chat socket clients, one for the public channel and one for the guild channel, and
 * relays their events to the public handler fields after local processing. Successful chats and
 * whispers from nicknames in GlobalBlockedUserList are dropped. The rest pass through the word
 * filter while FilterUse is set, and ban and timeout errors get replaceable reason text. The
 * blocked nicknames, the filter words and the filter version are cached in PlayerPrefs: the
 * constructor loads the blocked list, and SetFilterUse loads the words. Poll must be called
 * repeatedly so the clients deliver their events; the plain REST calls cover channel lists, chat
 * status and user reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using BackEnd.Util;
using BackEnd.Chat;

namespace BackEnd.Game
{
    /// <summary>
    /// 채팅 서버와 통신하는 채널 채팅 클라이언트입니다.
    /// 이 클래스 인스턴스는 Main Thread에서 Poll 함수를 주기적으로 호출해 채팅 서버 소켓에서 수신하는 데이터와 클라이언트의 이벤트 처리를 해야합니다.
    /// 이 작업은 BackEnd.Backend.Chat.Poll() 함수를 주기적으로 호출해 처리됩니다.
    /// </summary>
    public class GameChat
    {
        /// <summary>
        /// Holds app id, OS version and device from the constructor; JoinChannel sets the access
        /// token, client date and signature on it before each join and hands the client the result
        /// of Clone().
        /// </summary>
        private AuthClientInfo mAuthInfo;

        /// <summary>
        /// PlayerPrefs keys for the comma-joined blocked nickname list, the JSON array of filter
        /// words and the filter list version string.
        /// </summary>
        private static readonly string BlockedUserListKey = "BlockedUserList";
        private static readonly string FilteringDataKey = "FilteringData";
        private static string FilteringVerKey = "FilteringVer";

        /// <summary>
        /// Calls with ChannelType.Public go to this client and ChannelType.Guild to the next one;
        /// whispers go only through this public client.
        /// </summary>
        private readonly ChatClient mPublicChannelClient = new ChatClient();
        private readonly ChatClient mGuildChannelClient = new ChatClient();

        /// <summary>
        /// Text put into ErrInfo.Reason when a chat or whisper fails with BannedChat;
        /// SetRepeatedChatBlockMessage replaces it.
        /// </summary>
        private string RepeatedChatBlockMsg = "도배 방지를 위해 일정 시간 동안 채팅 입력이 금지됩니다.";
        /// <summary>
        /// Text put into ErrInfo.Reason when a leave is caused by DisconnectFromRemote with
        /// ChannelTimeout; SetTimeoutMessage replaces it.
        /// </summary>
        private string TimeoutMsg = "장시간 채팅 미입력으로 접속이 종료 되었습니다.";

        /// <summary>
        /// Local nickname list that is written to PlayerPrefs; the event handlers check the shared
        /// GlobalBlockedUserList instead.
        /// </summary>
        private List<string> BlockedUserList = new List<string>();

        public SessionListInChannelHandler OnSessionListInChannel;
        public SessionListInChannelHandler OnSessionListInGuildChannel;

        public JoinChannelEventHandler OnJoinChannel;
        public JoinChannelEventHandler OnJoinGuildChannel;

        public LeaveChannelEventHandler OnLeaveChannel;
        public LeaveChannelEventHandler OnLeaveGuildChannel;

        public ChatEventHandler OnChat;
        public ChatEventHandler OnGuildChat;

        public WhisperEventHandler OnWhisper;
        public SystemNotificationEventHandler OnSystemNotificationFromPublicChannel;
        public SystemNotificationEventHandler OnSystemNotificationFromGuildChannel;
        public ExceptionEventHandler OnException;

        /// <summary>
        /// Version of the last filter list that was fully downloaded, read from PlayerPrefs at
        /// construction and compared with the server's LastModified value.
        /// </summary>
        private string FilteringVer;

        /// <summary>
        /// While false, GetFiltered returns messages unchanged; SetFilterUse sets it.
        /// </summary>
        internal bool FilterUse;

        internal GameChat(string clientAppId, string OSVersion, string Device)
        {
            //금칙어 버전을 체크
            FilteringVer = UnityEngine.PlayerPrefs.GetString(FilteringVerKey);
            //로컬에 차단유저목록이 있다면 메모리에 올리기
            if (!string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(BlockedUserListKey)))
                BlockedUserList = UnityEngine.PlayerPrefs.GetString(BlockedUserListKey).Split(',').Select(s => s.Trim()).ToList();
            //로컬의 값 체크
            if (BlockedUserList.Count > 0)
            {
                foreach (var s in BlockedUserList)
                {
                    UnityEngine.Debug.Log(s);
                    // Each stored nickname goes into GlobalBlockedUserList here, so chats from it
                    // are dropped without a server lookup.
                    GlobalBlockedUserList.AddUser(s);
                }
            }

            mAuthInfo = new AuthClientInfo
            {
                ClientAppId = clientAppId,
                OsVersion = OSVersion,
                Device = Device
            };

            // Each forwarding delegate first checks for a subscriber; with none, the event is
            // discarded and no post-processing runs.
            mPublicChannelClient.OnSessionListInChannel += delegate (SessionListInChannelEventArgs args)
            {
                if (OnSessionListInChannel != null)
                    OnSessionListInChannel.Invoke(args);
            };
            mPublicChannelClient.OnJoinChannel += delegate (JoinChannelEventArgs args)
            {
                if (OnJoinChannel != null)
                    OnJoinChannel.Invoke(args);
            };
            mPublicChannelClient.OnLeaveChannel += delegate (LeaveChannelEventArgs args)
            {
                if (OnLeaveChannel != null)
                {
                    // Only the timeout case gets its reason replaced; every other leave error
                    // reaches OnLeaveChannel unchanged.
                    if (args.ErrInfo.Category == ErrorCode.DisconnectFromRemote
                        && args.ErrInfo.Detail == ErrorCode.ChannelTimeout)
                    {
                        args.ErrInfo.Reason = TimeoutMsg;
                    }
                    OnLeaveChannel.Invoke(args);
                }
            };
            mPublicChannelClient.OnChat += delegate (ChatEventArgs args)
            {
                if (OnChat != null)
                {

                    // A false result means the sender is blocked, so the message never reaches
                    // OnChat.
                    if (!PostProcessChatMessage(ref args))
                        return;

                    OnChat.Invoke(args);
                }
            };
            mPublicChannelClient.OnException += delegate (Exception e)
            {
                if (OnException != null)
                    OnException.Invoke(e);
            };
            mPublicChannelClient.OnWhisper += delegate (WhisperEventArgs args)
            {
                if (OnWhisper != null)
                {
                    // A successful whisper from a blocked sender is dropped, and any other
                    // successful whisper is filtered; a BannedChat failure in the whisper category
                    // gets the repeated-chat text instead.
                    if (args.ErrInfo == ErrorInfo.Success)
                    {
                        if (GlobalBlockedUserList.IsExists(args.From.NickName))
                            return;
                        args.Message = GetFiltered(args.Message);
                    }
                    else if (args.ErrInfo.Category == ErrorCode.OperationFailed_Category_Whisper
                    && args.ErrInfo.Detail == ErrorCode.BannedChat)
                    {
                        args.ErrInfo.Reason = RepeatedChatBlockMsg;
                    }
                    // Failed whispers other than BannedChat are passed on with their original
                    // ErrInfo.
                    OnWhisper.Invoke(args);
                }
            };
            mPublicChannelClient.OnSystemNotification += delegate (SystemNotificationEventArgs args)
            {
                if (OnSystemNotificationFromPublicChannel != null)
                    OnSystemNotificationFromPublicChannel.Invoke(args);
            };

            // The guild handlers mirror the public ones but relay no whispers; exceptions from
            // both clients go to the same OnException.
            mGuildChannelClient.OnSessionListInChannel += delegate (SessionListInChannelEventArgs args)
            {
                if (OnSessionListInGuildChannel != null)
                    OnSessionListInGuildChannel.Invoke(args);
            };
            mGuildChannelClient.OnJoinChannel += delegate (JoinChannelEventArgs args)
            {
                if (OnJoinGuildChannel != null)
                    OnJoinGuildChannel.Invoke(args);
            };
            mGuildChannelClient.OnLeaveChannel += delegate (LeaveChannelEventArgs args)
            {
                if (OnLeaveGuildChannel != null)
                {
                    if (args.ErrInfo.Category == ErrorCode.DisconnectFromRemote
                        && args.ErrInfo.Detail == ErrorCode.ChannelTimeout)
                    {
                        args.ErrInfo.Reason = TimeoutMsg;
                    }
                    OnLeaveGuildChannel.Invoke(args);
                }
            };
            mGuildChannelClient.OnChat += delegate (ChatEventArgs args)
            {
                if (OnGuildChat != null)
                {
                    if (!PostProcessChatMessage(ref args))
                        return;

                    OnGuildChat.Invoke(args);
                }
            };
            mGuildChannelClient.OnSystemNotification += delegate (SystemNotificationEventArgs args)
            {
                if (OnSystemNotificationFromGuildChannel != null)
                    OnSystemNotificationFromGuildChannel.Invoke(args);
            };
            mGuildChannelClient.OnException += delegate (Exception e)
            {
                if (OnException != null)
                    OnException.Invoke(e);
            };
        }

        /// <summary>
        /// Takes args by ref and may rewrite Message or ErrInfo.Reason. Returns false only for a
        /// successful message whose sender nickname is in GlobalBlockedUserList. Errors other than
        /// a chat-category BannedChat return true unchanged.
        /// </summary>
        private bool PostProcessChatMessage(ref ChatEventArgs args)
        {
            //차단유저의 메시지라면 화면에 띄우지 않음
            if (args.ErrInfo == ErrorInfo.Success)
            {
                if (GlobalBlockedUserList.IsExists(args.From.NickName))
                    return false;
                args.Message = GetFiltered(args.Message);
            }
            else if (args.ErrInfo.Category == ErrorCode.OperationFailed_Category_Chat
                && args.ErrInfo.Detail == ErrorCode.BannedChat)
            {
                args.ErrInfo.Reason = RepeatedChatBlockMsg;
            }

            return true;
        }

        /// <summary>
        /// 채팅 입력제한 사유 변경
        /// 중복된 채팅을 입력하여 이용 제한(Reason="DuplicatedMsg, Time=-59.32")이 된 경우, 다음과 같이 변경된 이용 제한 메시지를 보여줄 수 있습니다.
        /// </summary>
        public void SetRepeatedChatBlockMessage(string message)
        {
            // A null message makes string.Copy throw ArgumentNullException, so the stored text
            // never becomes null.
            RepeatedChatBlockMsg = string.Copy(message);
        }

        /// <summary>
        /// 장시간 채팅을 입력하지 않아 접속이 종료(Reason=General.ChannelTimeout, SubReason=General.ChannelTimeout) 된 경우, 다음과 같이 변경된 이용 제한 메시지를 보여줄 수 있습니다.
        /// </summary>
        public void SetTimeoutMessage(string message)
        {
            TimeoutMsg = string.Copy(message);
        }

        /// <summary>
        /// Replaces banned words through GlobalChatFilter only while FilterUse is true; the words
        /// come from GetFilteringListVer.
        /// </summary>
        private string GetFiltered(string message)
        {
            if (FilterUse)
                message = GlobalChatFilter.Filtering(message);

            return message;
        }

        /// <summary>
        /// 지정된 address에서 구성하는 UUID 채널 목록을 조회
        /// </summary>
        public BackendReturnObject GetChannelList()
        {
            // Blocking form: waits for the GET and returns its result.
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_CHANNEL_LIST
            };
            return ServerNetWork.GetInstance().GET(requestParam);
        }
        /// <summary>
        /// 지정된 address에서 구성하는 UUID 채널 목록을 조회
        /// </summary>
        public void GetChannelList(FinishChecker.isCompleted isfinish)
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_CHANNEL_LIST
            };
            // Callback form: the same GET runs through the delegate's BeginInvoke, and on
            // completion the IAsyncResult and isfinish go to resultCheck2.
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
            new AsyncCallback(delegate (IAsyncResult ar)
            {
                FinishChecker.GetInstance().resultCheck2(ar, isfinish);
            }),
            null);
        }
        /// <summary>
        /// 지정된 address에서 구성하는 GuildUuid의 채널 목록을 조회
        /// </summary>
        public BackendReturnObject GetGuildChannel()
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_GUILD_CHANNEL
            };
            return ServerNetWork.GetInstance().GET(requestParam);
        }

        /// <summary>
        /// 지정된 address에서 구성하는 GuildUuid의 채널 목록을 조회
        /// </summary>
        public void GetGuildChannel(FinishChecker.isCompleted isFinish)
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_GUILD_CHANNEL
            };
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
                    new AsyncCallback(delegate (IAsyncResult ar)
                    {
                        FinishChecker.GetInstance().resultCheck2(ar, isFinish);
                    }),
                    null);
        }
        /// <summary>
        /// 유저의 일반 채팅과 귓속말 차단여부를 확인한다.
        /// 일반 채팅은 channelName이 null이거나 빈 문자열일 경우만 표시된다.
        /// </summary>
        public BackendReturnObject GetChatStatus()
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_CHAT_STATUS
            };
            return ServerNetWork.GetInstance().GET(requestParam);
        }
        /// <summary>
        /// 유저의 일반 채팅과 귓속말 차단여부를 확인한다.
        /// 일반 채팅은 channelName이 null이거나 빈 문자열일 경우만 표시된다.
        /// </summary>
        public void GetChatStatus(FinishChecker.isCompleted isfinish)
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.GET_CHAT_STATUS
            };
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
                new AsyncCallback(delegate (IAsyncResult ar)
                {
                    FinishChecker.GetInstance().resultCheck2(ar, isfinish);
                }),
                null);
        }


        /// <summary>
        /// 금칙어 사용 여부를 설정합니다. 
        /// </summary>
        public bool SetFilterUse(bool use)
        {
            FilterUse = use;

            // Turning filtering off returns false with no request. Turning it on returns whether
            // the version check and any needed download succeeded. FilterUse is set first either
            // way, so a failed check still leaves filtering on with whatever words are loaded.
            return use ? GetFilteringListVer() : false;
        }


        /// <summary>
        /// 필터링 글자를 대체할 대체 문자를 설정합니다.
        /// </summary>
        public void SetFilterReplacementChar(char replacementChar)
        {
            GlobalChatFilter.SetChatFilterReplacementChar(replacementChar);
        }

        /// <summary>
        /// Compares the server's LastModified with FilteringVer. On a change it clears the words
        /// and downloads the list; on a match with an empty filter it reloads the words from
        /// PlayerPrefs, or downloads them if none are stored. Returns false when the version
        /// request or a download fails.
        /// </summary>
        private bool GetFilteringListVer()
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.Get_CHAT_FilterVer
            };
            // Invokes the delegate synchronously, so this blocks like a direct GET call.
            BackendReturnObject bro = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET).Invoke(requestParam);

            if (bro.IsSuccess())
            {
                // The versions are compared as text, so any difference, not only a newer value,
                // triggers a full reload.
                string _verTemp = bro.GetReturnValuetoJSON()["LastModified"].ToString();

                // A new server version invalidates both the saved version and the words in memory.
                // The version is saved only after the list download succeeds, so a failed download
                // leaves the old version and the next check downloads again.
                if (!FilteringVer.Equals(_verTemp))
                {
                    if (!GlobalChatFilter.IsEmpty)
                        GlobalChatFilter.Clear();

                    if (!GetFilteringList())
                        return false;

                    FilteringVer = _verTemp;

                    UnityEngine.PlayerPrefs.SetString(FilteringVerKey, _verTemp);
                    UnityEngine.PlayerPrefs.Save();
                }
                else if (GlobalChatFilter.IsEmpty)
                {
                    //버전은 같은데 튜닝리스트가 비어있을경우 로컬에서 불러옴
                    if (!UnityEngine.PlayerPrefs.HasKey(FilteringDataKey))
                        return GetFilteringList();

                    // The stored value is the JSON array written by GetFilteringList, so each
                    // element is one word.
                    JsonData SaveData = JsonMapper.ToObject(UnityEngine.PlayerPrefs.GetString(FilteringDataKey));

                    for (int i = 0; i < SaveData.Count; i++)
                    {
                        GlobalChatFilter.AddChatFilter(SaveData[i].ToString());
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds each entry of the invalidString array to GlobalChatFilter, then saves the array as
        /// JSON under FilteringDataKey so a later run with a matching version can load it locally.
        /// </summary>
        private bool GetFilteringList()
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.Get_CHAT_FilterList
            };

            BackendReturnObject bro = ServerNetWork.GetInstance().GET(requestParam);

            if (bro.IsSuccess())
            {
                JsonData data = bro.GetReturnValuetoJSON()["invalidString"];

                // An empty array adds no words but still counts as success.
                for (int i = 0; i < data.Count; i++)
                {
                    GlobalChatFilter.AddChatFilter(data[i].ToString());
                }

                //금칙어 추가가 완료되면 로컬에 배열을 저장함
                UnityEngine.PlayerPrefs.SetString(FilteringDataKey, data.ToJson());
                UnityEngine.PlayerPrefs.Save();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Receives true when the nickname was already blocked or a gamer with that nickname was
        /// found; otherwise it receives false.
        /// </summary>
        public delegate void BlockCallback(bool IsSuccess);

        /// <summary>
        /// NickName으로 Gamer를 조회하여 일치하는 유저가 있다면 차단유저 목록에 추가합니다.
        /// </summary>
        public void BlockUser(string NickName, BlockCallback blockCallback)
        {
            // An already blocked nickname completes at once without touching PlayerPrefs or the
            // server.
            if (GlobalBlockedUserList.IsExists(NickName))
            {
                blockCallback(true);
                return;
            }

            //목록에 추가
            BlockedUserList.Add(NickName);
            //로컬에 저장
            UnityEngine.PlayerPrefs.SetString(BlockedUserListKey, string.Join(", ", BlockedUserList.ToArray()));
            UnityEngine.PlayerPrefs.Save();

            //닉네임으로 gamer가 존재하는지 체크
            Backend.Social.GetGamerIndateByNickname(NickName, delegate (BackendReturnObject callback)
            {
                // Only a successful lookup with at least one row adds the nickname to
                // GlobalBlockedUserList; the local list and PlayerPrefs were updated before the
                // lookup whatever its outcome.
                if (callback.IsSuccess())
                {
                    if (callback.GetReturnValuetoJSON()["rows"].Count > 0)
                    {
                        GlobalBlockedUserList.AddUser(NickName);
                        blockCallback(true);
                    }
                    else
                    {
                        blockCallback(false);
                    }
                }
                else
                {
                    blockCallback(false);
                }
            });
        }

        /// <summary>
        /// 차단유저목록에서 해당 유저를 삭제합니다.
        /// </summary>
        public bool UnblockUser(string NickName)
        {
            // List.Remove drops only the first matching entry and does nothing if the name is
            // absent; the return value reflects GlobalBlockedUserList, not the local list.
            BlockedUserList.Remove(NickName);
            UnityEngine.PlayerPrefs.SetString(BlockedUserListKey, string.Join(", ", BlockedUserList.ToArray()));
            UnityEngine.PlayerPrefs.Save();

            return GlobalBlockedUserList.RemoveUser(NickName);
        }

        /// <summary>
        /// 유저가 차단되어있는지 체크합니다.
        /// </summary>
        public bool IsUserBlocked(string NickName)
        {
            return GlobalBlockedUserList.IsExists(NickName);
        }

        /// <summary>
        /// 유저신고하기(details 최대 200자)
        /// </summary>
        public BackendReturnObject ReportUser(string SelectedNickname, string Details)
        {
            return ReportUser(SelectedNickname, string.Empty, Details);
        }

        /// <summary>
        /// 유저신고하기(details, reason 각각 최대 200자)
        /// </summary>
        public BackendReturnObject ReportUser(string SelectedNickname, string Reason, string Details)
        {
            // reason is sent only when it is non-empty, so the overloads without Reason pass
            // string.Empty to leave it out.
            Param param = new Param();
            param.Add("reportedUserNickname", SelectedNickname);
            param.Add("details", Details);

            if (!string.IsNullOrEmpty(Reason))
                param.Add("reason", Reason);

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.CHAT_REPORT_USER,
                parameterList = param.GetValue()
            };
            return ServerNetWork.GetInstance().POST(requestParam);
        }

        /// <summary>
        /// 유저신고하기(details 최대 200자)
        /// </summary>
        public void ReportUser(string SelectedNickname, string Details, FinishChecker.isCompleted isFinish)
        {
            ReportUser(SelectedNickname, string.Empty, Details, isFinish);
        }

        /// <summary>
        /// 유저신고하기(details, reason 각각 최대 200자)
        /// </summary>
        public void ReportUser(string SelectedNickname, string Reason, string Details, FinishChecker.isCompleted isFinish)
        {
            Param param = new Param();
            param.Add("reportedUserNickname", SelectedNickname);
            param.Add("details", Details);

            if (!string.IsNullOrEmpty(Reason))
                param.Add("reason", Reason);

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = Value.URLS.CHAT_REPORT_USER,
                parameterList = param.GetValue()
            };
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().POST);
            async.BeginInvoke(requestParam,
                new AsyncCallback(delegate (IAsyncResult ar)
                {
                    FinishChecker.GetInstance().resultCheck2(ar, isFinish);
                }),
                null);
        }

        /// <summary>
        /// Drives the public client and then the guild client, so their received data and events
        /// are processed; it always returns 0.
        /// </summary>
        public int Poll()
        {
            mPublicChannelClient.Poll();
            mGuildChannelClient.Poll();
            return 0;
        }
        private void CheckChannelType(ChannelType type)
        {
            // Channel types from ChannelType.End on are rejected, and Private throws.
            // Only Public and Guild reach the switches.
            if (type >= ChannelType.End)
                throw new ArgumentException("Invalid channel type.", "ChannelType type");

            if (type == ChannelType.Private)
                throw new NotSupportedException("Does not supported 'Private Channel' yet.");
        }
        public bool JoinChannel(ChannelType type, string serverAddress, ushort serverPort, string channelUUID, out ErrorInfo errorInfo)
        {
            mAuthInfo.AccessToken = Value.Token.accessToken;
            mAuthInfo.ClientDate = ServerNetWork.GetInstance().CurrentDateString;
            // The signature is built from the app signature key, the chat method name, the request
            // URL, OS version and device, after the token and date are set.
            mAuthInfo.Signature = OAUTH.GenerateSignature(ServerNetWork.GetInstance().AppSignatureKey, Value.URLS.CHAT_METHOD_NAME, Value.URLS.CHAT_REQUEST_URL, mAuthInfo.OsVersion, mAuthInfo.Device);

            ChatClientJoinArgs joinArgs = new ChatClientJoinArgs
            {
                ServerAddress = serverAddress,
                ServerPort = serverPort,
                ChannelUUID = channelUUID,
                AuthInfo = mAuthInfo.Clone() as AuthClientInfo,
                ChannelType = type
            };

            // errorInfo must be assigned here because types other than Public and Guild reach the
            // final return false without any client setting it.
            errorInfo = null;
            switch (type)
            {
                case ChannelType.Public:
                    return mPublicChannelClient.JoinChannel(joinArgs, out errorInfo);
                case ChannelType.Guild:
                    return mGuildChannelClient.JoinChannel(joinArgs, out errorInfo);
            }
            return false;
        }
        public void LeaveChannel(ChannelType type)
        {
            // Invalid or Private types throw before any client is touched.
            CheckChannelType(type);

            switch (type)
            {
                case ChannelType.Public:
                    mPublicChannelClient.LeaveChannel();
                    break;
                case ChannelType.Guild:
                    mGuildChannelClient.LeaveChannel();
                    break;
            }
        }
        /// <summary>
        /// 지정된 채팅 채널서버에 메시지를 송신합니다.
        /// </summary>
        public void ChatToChannel(ChannelType type, string message)
        {
            // Invalid or Private types throw before anything is sent.
            CheckChannelType(type);

            switch (type)
            {
                case ChannelType.Public:
                    mPublicChannelClient.ChatToChannel(message);
                    break;
                case ChannelType.Guild:
                    mGuildChannelClient.ChatToChannel(message);
                    break;
            }
        }
        /// <summary>
        /// Whispers go through the public channel client regardless of any guild channel state.
        /// </summary>
        public void Whisper(string toNickname, string message)
        {
            mPublicChannelClient.Whisper(toNickname, message);
        }
    }
}
