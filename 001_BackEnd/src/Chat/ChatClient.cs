/*
 * Keeps a TLS chat connection to a server over TCP and turns server messages into callbacks that
 * run only when the caller polls. JoinChannel resolves an IPv4 endpoint and connects
 * asynchronously. OnConnected then does the TLS handshake, queues an authenticate message and
 * starts the read loop. OnReceived appends bytes to a receive buffer, ExtractMessage cuts out
 * length-prefixed payloads, and ProcessMessages hands each one by protocol id to a handler that
 * updates session state and queues a work item. Outgoing bytes wait in a send buffer until Poll or
 * OnSent flushes them, with one write in flight at a time. One lock guards all state, and Poll
 * drives the state from Disconnecting to Disconnected and then to Cleaned.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Threading;

namespace BackEnd.Chat
{
    /// <summary>
    /// Starts as success with an empty list, so a handler gets a usable object even when the code
    /// that queues it sets only some fields.
    /// </summary>
    public class SessionListInChannelEventArgs
    {
        public ErrorInfo ErrInfo = ErrorInfo.Success;
        public List<SessionInfo> SessionList = new List<SessionInfo>();
    }
    /// <summary>
    /// Also reports a failed join: ProcessDisconnecting queues it with the error and
    /// SessionInfo.None when no channel id has been set yet.
    /// </summary>
    public class JoinChannelEventArgs
    {
        public ErrorInfo ErrInfo = ErrorInfo.Success;
        public SessionInfo Session = SessionInfo.None;
    }
    /// <summary>
    /// Session is the local client's own info when this side disconnects, or the departing member's
    /// info when the server reports that someone left.
    /// </summary>
    public class LeaveChannelEventArgs
    {
        public ErrorInfo ErrInfo = ErrorInfo.Success;
        public SessionInfo Session = SessionInfo.None;
    }
    /// <summary>
    /// For chat failures from OperationFailed, only ErrInfo is set, and From and Message keep these
    /// defaults.
    /// </summary>
    public class ChatEventArgs
    {
        public ErrorInfo ErrInfo = ErrorInfo.Success;
        public SessionInfo From = SessionInfo.None;
        public string Message = string.Empty;
    }
    /// <summary>
    /// For relayed whispers, From and To carry SessionId.None because the relay payload contains
    /// only nicknames.
    /// </summary>
    public class WhisperEventArgs
    {
        public ErrorInfo ErrInfo = ErrorInfo.Success;
        public SessionInfo From = SessionInfo.None;
        public SessionInfo To = SessionInfo.None;
        public string Message = string.Empty;
    }
    public class SystemNotificationEventArgs
    {
        public SystemNotificationType Type;
        public string Message = string.Empty;
    }
    public class ChatClient
    {
        private TcpClient mSocketClient;
        private SslStream mSslStream;

        /// <summary>
        /// Set by CloseSocket and cleared only by Cleanup. While it is set, no new read or write
        /// starts and completion callbacks return early.
        /// </summary>
        private bool mIsClosedSocket;
        /// <summary>
        /// These flags keep at most one BeginWrite and one BeginRead outstanding. ProcessHeartbeat
        /// also waits until both are false before it moves to Disconnected.
        /// </summary>
        private volatile bool mIsDoingIssueSendOperation;
        private volatile bool mIsDoingIssueRecvOperation;

        /// <summary>
        /// Makes sure only one leave event is queued per connection, even when several disconnect
        /// paths run one after another.
        /// </summary>
        private bool mIsQueuedLeaveChannelEvent;

        /// <summary>
        /// The single lock for all mutable state. Methods call each other while holding it, which
        /// works because Monitor locks are reentrant on the same thread.
        /// </summary>
        private object mClientCS = new object();
        private ChatClientState mClientState;

        /// <summary>
        /// Holds received bytes that have not been parsed yet. A partial frame stays here until the
        /// rest of it arrives.
        /// </summary>
        private ReceiveStream mReceiveStream = new ReceiveStream();
        /// <summary>
        /// Bytes queued by ChatToChannel, Whisper and the authenticate step; IssueSend moves them
        /// out in one batch.
        /// </summary>
        private ReceiveStream mSendStream = new ReceiveStream();
        /// <summary>
        /// Holds the bytes handed to BeginWrite, so new sends can go into mSendStream while this
        /// buffer is being written. OnSent pops exactly the written count from it.
        /// </summary>
        private ReceiveStream mDoingAsyncSendStream = new ReceiveStream();

        /// <summary>
        /// Reused by every BeginRead; its size matches the socket receive buffer size set in
        /// Internal_Join.
        /// </summary>
        private byte[] mReceiveSocketBuffer = new byte[Config.SocketRecvSocketBufferSize];

        private SessionInfo mSessionInfo = SessionInfo.None;
        /// <summary>
        /// Set by NotifyEnvironment. While it is None, a disconnect is reported as a failed join
        /// instead of a leave.
        /// </summary>
        private SessionId mJoinedChannelId = SessionId.None;
        private ChatClientJoinArgs mJoinArgs;
        /// <summary>
        /// Channel members keyed by session id, filled by the session-list and joined-channel
        /// handlers; Add throws on a duplicate id.
        /// </summary>
        private Dictionary<SessionId, SessionInfo> mSessionListInChannel = new Dictionary<SessionId, SessionInfo>();

        private delegate bool ProtocolHandler(Message msg);
        /// <summary>
        /// Maps each server protocol id to its handler; ProcessMessages uses it for dispatch.
        /// </summary>
        private readonly Dictionary<InternalProtocol, ProtocolHandler> mProtocolHandlers = new Dictionary<InternalProtocol, ProtocolHandler>();

        /// <summary>
        /// Is 1 while a ProcessUserWorkItem loop is running and is reset to 0 in its finally block.
        /// </summary>
        private volatile int mIsProcessingUserWorkItem;
        /// <summary>
        /// Callbacks are queued under the lock from I/O threads and run in FIFO order on the thread
        /// that calls Poll.
        /// </summary>
        private List<Action> mUserWorkItems = new List<Action>();

        /// <summary>
        /// Registers one handler per server protocol id. An id missing from this table makes
        /// ProcessMessages queue an OnException callback.
        /// </summary>
        public ChatClient()
        {
            mProtocolHandlers[InternalProtocol.NotifyEnvironment] = ProcessInternalProtocol_NotifyEnvironment;
            mProtocolHandlers[InternalProtocol.Shutdown] = ProcessInternalProtocol_Shutdown;
            mProtocolHandlers[InternalProtocol.OperationFailed] = ProcessInternalProtocol_OperationFailed;
            mProtocolHandlers[InternalProtocol.SessionListInChannel] = ProcessInternalProtocol_SessionListInChannel;
            mProtocolHandlers[InternalProtocol.SessionJoinedChannel] = ProcessInternalProtocol_SessionJoinedChannel;
            mProtocolHandlers[InternalProtocol.SessionLeaveChannel] = ProcessInternalProtocol_SessionLeaveChannel;
            mProtocolHandlers[InternalProtocol.Relay] = ProcessInternalProtocol_Relay;
            mProtocolHandlers[InternalProtocol.SystemNotification] = ProcessInternalProtocol_SystemNotification;
        }
        /// <summary>
        /// Falls back to the local client's own session info when the id is not in the member list,
        /// so callers never get a missing entry.
        /// </summary>
        private SessionInfo GetSessionInfo(SessionId id)
        {
            SessionInfo info;
            if (mSessionListInChannel.TryGetValue(id, out info) == false)
            {
                return mSessionInfo;
            }
            return info;
        }
        /// <summary>
        /// Parses as many complete frames as mReceiveStream holds. A frame is a uint length prefix
        /// followed by that many payload bytes, and the payload starts with the protocol id.
        /// Returns false only for a zero length or a length above Config.MaxPayloadLength, which
        /// OnReceived treats as a broken stream. Example: if the prefix says 10 but only 6 payload
        /// bytes have arrived, the loop breaks and those bytes wait for the next read.
        /// </summary>
        private bool ExtractMessage(out List<ReceivedMessage> outMessages)
        {
            lock (mClientCS)
            {
                outMessages = new List<ReceivedMessage>();

                if (mReceiveStream.Length <= 0)
                {
                    return true;
                }

                while (true)
                {
                    // A fresh view over the remaining bytes is built on every pass because
                    // PopFront at the end of the previous pass moved the buffer's start.
                    Message msg = new Message(mReceiveStream.Data, mReceiveStream.Position, mReceiveStream.Length);

                    if (msg.Length < Config.PayloadLengthSize)
                    {
                        break;
                    }

                    if (msg.ReadableLength <= 0)
                    {
                        break;
                    }

                    if (msg.ReadableLength < Config.PayloadLengthSize)
                    {
                        break;
                    }

                    uint payloadLength = msg.ReadUInt32();
                    // The value is unsigned, so the "<= 0" test only matches zero.
                    if (payloadLength <= 0 || payloadLength > Config.MaxPayloadLength)
                    {
                        return false;
                    }

                    if (msg.ReadableLength < payloadLength)
                    {
                        break;
                    }

                    byte[] payload = msg.Read((int)payloadLength);
                    var received = new ReceivedMessage(payload, 0, payload.Length);

                    // The protocol id is read here, so handlers receive the message already
                    // positioned after it.
                    received.Protocol = received.Message.ReadInternalProtocol();
                    outMessages.Add(received);

                    // Drops the length prefix and payload just consumed, so the next pass begins
                    // at the following frame.
                    mReceiveStream.PopFront(msg.ReadOffset);
                }

            }

            return true;
        }
        /// <summary>
        /// Moves every queued byte into the in-flight buffer and starts one BeginWrite. The length
        /// is passed as async state so OnSent pops exactly that many bytes. Returns without doing
        /// anything while a write is running, when nothing is queued, or after the socket closed.
        /// </summary>
        private void IssueSend()
        {
            lock (mClientCS)
            {
                if (mIsDoingIssueSendOperation || mSendStream.Length <= 0)
                {
                    return;
                }

                if (mIsClosedSocket)
                {
                    return;
                }

                try
                {
                    mIsDoingIssueSendOperation = true;

                    int dataLength = mSendStream.Length;
                    mDoingAsyncSendStream.PushBack(mSendStream.Data, mSendStream.Position, dataLength);
                    mSendStream.PopFront(dataLength);

                    mSslStream.BeginWrite(
                        mDoingAsyncSendStream.Data,
                        mDoingAsyncSendStream.Position,
                        mDoingAsyncSendStream.Length,
                        OnSent,
                        mDoingAsyncSendStream.Length);
                }
                catch (Exception)
                {
                    // The flag is cleared before Cleanup and rethrow so a later connection can
                    // start sending again.
                    mIsDoingIssueSendOperation = false;
                    Cleanup();
                    throw;
                }
            }
        }
        /// <summary>
        /// Starts one read into mReceiveSocketBuffer. The SslStream itself is the async state, so
        /// OnReceived ends the read on the stream that started it even if mSslStream has since been
        /// nulled by Cleanup.
        /// </summary>
        private void IssueReceive()
        {
            lock (mClientCS)
            {
                if (mIsDoingIssueRecvOperation)
                {
                    return;
                }

                if (mIsClosedSocket)
                {
                    return;
                }

                try
                {
                    mIsDoingIssueRecvOperation = true;
                    mReceiveSocketBuffer.Initialize();

                    mSslStream.BeginRead(
                        mReceiveSocketBuffer,
                        0,
                        mReceiveSocketBuffer.Length,
                        OnReceived,
                        mSslStream);
                }
                catch (Exception)
                {
                    mIsDoingIssueRecvOperation = false;
                    Cleanup();
                    throw;
                }
            }
        }
        /// <summary>
        /// Drops the data without error when the array is empty, the socket is closed or the state
        /// is not Connected. Because of this, OnConnected has to switch to Connected before it
        /// queues the authenticate message.
        /// </summary>
        private void PushBackToSendStream(byte[] data, int offset, int count)
        {
            lock (mClientCS)
            {
                if (data.Length == 0)
                {
                    return;
                }

                if (mIsClosedSocket)
                {
                    return;
                }

                if (mClientState != ChatClientState.Connected)
                {
                    return;
                }

                mSendStream.PushBack(data, offset, count);
            }
        }
        /// <summary>
        /// Sends the message's current data segment: its array, offset and count.
        /// </summary>
        private void PushBackToSendStream(Message msg)
        {
            var seg = msg.Data;
            PushBackToSendStream(seg.Array, seg.Offset, seg.Count);
        }
        /// <summary>
        /// Queues a user-visible event, closes the socket and marks the state Disconnecting; Poll
        /// later finishes the teardown. If no channel was joined, the event is a failed join
        /// carrying the error. Otherwise it is a leave event, queued at most once per connection.
        /// Passing true skips the events, which lets a new join silently tear down an earlier
        /// connection.
        /// </summary>
        private void ProcessDisconnecting(ErrorInfo info, bool isCalledInternalLeaveUntilCleaned = false)
        {
            lock (mClientCS)
            {
                if (isCalledInternalLeaveUntilCleaned == false)
                {
                    if (mJoinedChannelId == SessionId.None)
                    {
                        AddUserWorkItem_OnJoinChannel(new JoinChannelEventArgs()
                        {
                            ErrInfo = info,
                            Session = SessionInfo.None
                        });
                    }
                    else
                    {
                        if (mIsQueuedLeaveChannelEvent == false)
                        {
                            AddUserWorkItem_OnLeaveChannel(new LeaveChannelEventArgs()
                            {
                                ErrInfo = info,
                                Session = mSessionInfo
                            });

                            mIsQueuedLeaveChannelEvent = true;
                        }
                    }
                }

                CloseSocket();

                ChangeState(ChatClientState.Disconnecting);
            }
        }
        private void ChangeState(ChatClientState state)
        {
            lock (mClientCS)
            {
                mClientState = state;
            }
        }
        /// <summary>
        /// Does nothing on a second call because of mIsClosedSocket. The in-flight flags are
        /// cleared because closing the stream ends any pending read or write, so ProcessHeartbeat
        /// does not wait for them.
        /// </summary>
        private void CloseSocket()
        {
            lock (mClientCS)
            {
                if (mIsClosedSocket)
                {
                    return;
                }

                if (mSslStream != null)
                {
                    mSslStream.Close();
                }
                if (mSocketClient != null)
                {
                    mSocketClient.Close();
                }

                mIsClosedSocket = true;
                mIsDoingIssueRecvOperation = false;
                mIsDoingIssueSendOperation = false;
                ChangeState(ChatClientState.Disconnecting);
            }
        }
        /// <summary>
        /// Resets connection, buffers and session state so the same instance can join again, and
        /// moves to Cleaned. Queued user work items are not removed, so callbacks already queued
        /// are still delivered.
        /// </summary>
        private void Cleanup()
        {
            lock (mClientCS)
            {
                mSslStream = null;
                mSocketClient = null;

                mReceiveStream.Clear();
                mSendStream.Clear();
                mDoingAsyncSendStream.Clear();

                mReceiveSocketBuffer.Initialize();

                mSessionInfo = SessionInfo.None;
                mJoinedChannelId = SessionId.None;
                mSessionListInChannel.Clear();
                mIsProcessingUserWorkItem = 0;

                mJoinArgs = null;

                // Cleared here so the next connection can start I/O; CloseSocket is the only place
                // that sets it.
                mIsClosedSocket = false;
                mIsQueuedLeaveChannelEvent = false;

                ChangeState(ChatClientState.Cleaned);
            }
        }
        /// <summary>
        /// Advances the teardown by one step per poll. Disconnecting becomes Disconnected only when
        /// no I/O is in flight, the socket is closed and no callbacks are waiting, so queued events
        /// are delivered before Cleanup wipes session info. Example after a disconnect: poll 1
        /// leaves the state Disconnecting because the leave event is queued, then runs it; poll 2
        /// moves to Disconnected; poll 3 cleans up.
        /// </summary>
        private void ProcessHeartbeat()
        {
            lock (mClientCS)
            {
                switch (mClientState)
                {
                    case ChatClientState.Disconnecting:
                        if (mIsDoingIssueRecvOperation == false &&
                            mIsDoingIssueSendOperation == false &&
                            mIsClosedSocket &&
                            mUserWorkItems.Count <= 0)
                        {
                            ChangeState(ChatClientState.Disconnected);
                        }
                        break;

                    case ChatClientState.Disconnected:
                        Cleanup();
                        break;

                    case ChatClientState.Cleaned:
                        break;

                    case ChatClientState.Connecting:
                        break;

                    case ChatClientState.Connected:
                        break;
                }

                // Sends start only here and in OnSent. The authenticate message and queued chat
                // therefore go out on the next Poll.
                IssueSend();
            }
        }
        /// <summary>
        /// Runs queued callbacks one at a time and returns how many ran. Each item is taken under
        /// the lock but invoked outside it, so a callback does not hold the lock that I/O
        /// completions need. Items added while the loop runs are picked up in the same call. An
        /// exception from a callback goes straight to OnException, and the loop continues.
        /// </summary>
        private int ProcessUserWorkItem()
        {
            if (Interlocked.CompareExchange(
                ref mIsProcessingUserWorkItem,
                1,
                0) == 1)
            {
                // If the flag was already set, this returns 0 only when another thread holds the
                // lock; otherwise it goes on and processes anyway.
                if (Monitor.TryEnter(mClientCS) == false)
                {
                    return 0;
                }

                Monitor.Exit(mClientCS);
            }

            try
            {
                Action workItem = null;

                int processCount = 0;
                while (true)
                {
                    lock (mClientCS)
                    {
                        if (mUserWorkItems.Count <= 0)
                        {
                            break;
                        }

                        workItem = mUserWorkItems[0];
                        mUserWorkItems.Remove(workItem);
                    }
                    try
                    {
                        if (workItem != null)
                        {
                            workItem();
                        }
                    }
                    catch (Exception e)
                    {
                        if (OnException != null)
                        {
                            OnException(e);
                        }
                    }
                    
                    processCount += 1;
                }
                return processCount;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Interlocked.Exchange(
                    ref mIsProcessingUserWorkItem,
                    0);
            }
        }
        /// <summary>
        /// The heartbeat runs first, so state changes are judged on the queue contents left from
        /// the previous poll, before this poll drains it.
        /// </summary>
        private int Internal_Poll()
        {
            ProcessHeartbeat();
            return ProcessUserWorkItem();
        }
        /// <summary>
        /// Throws if already Connected. Otherwise it first tears any old connection down to
        /// Cleaned, blocking while it does so. It then resolves the host, keeps an IPv4 endpoint,
        /// clones the arguments and starts an asynchronous connect. True means the connect started
        /// or finished; the join result arrives later through OnJoinChannel during Poll. Any
        /// failure closes the socket and cleans up before returning false.
        /// </summary>
        private bool Internal_Join(ChatClientJoinArgs args, out ErrorInfo outInfo)
        {
            // 이 검사가 통과된다면 mClientState는 Connected일 수 없음.
            lock (mClientCS)
            {
                // This exception is thrown outside the try block, so it reaches the caller instead
                // of becoming a false return.
                if (mClientState == ChatClientState.Connected)
                {
                    throw new Exception("ChatClient is working.");
                }
            }
            // mClientState를 Cleaned로 만든다.
            Internal_LeaveUntilCleaned();

            lock (mClientCS)
            {
                outInfo = new ErrorInfo();
                bool result = true;

                try
                {
                    var IPs = Dns.GetHostAddresses(args.ServerAddress);
                    if (IPs.Length == 0)
                    {
                        throw new Exception("Invalid server address.");
                    }

                    EndPoint ep = null;
                    // The loop does not break, so the last IPv4 address in the resolved list is
                    // the one used.
                    foreach (var ip in IPs)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ep = new IPEndPoint(ip, args.ServerPort);
                        }
                    }
                    if (ep == null)
                    {
                        throw new Exception("Chat server has ipv4 not supported.");
                    }

                    // Keeps a private copy, because OnConnected reads the channel and auth info
                    // later on another thread.
                    mJoinArgs = args.Clone() as ChatClientJoinArgs;

                    SocketError err = SocketError.Success;
                    mSocketClient = new TcpClient(AddressFamily.InterNetwork);
                    mSocketClient.Client.SendBufferSize = Config.SocketSendSocketBufferSize;
                    mSocketClient.Client.ReceiveBufferSize = Config.SocketRecvSocketBufferSize;

                    SocketAsyncEventArgs connectArgs = new SocketAsyncEventArgs();

                    connectArgs.UserToken = this;
                    connectArgs.Completed += OnConnected;
                    connectArgs.RemoteEndPoint = ep;

                    ChangeState(ChatClientState.Connecting);

                    // OnConnect async process
                    var pending = mSocketClient.Client.ConnectAsync(connectArgs);
                    // False means ConnectAsync completed synchronously. In that case the Completed
                    // event is not raised, so OnConnected is called here; the lock is reentrant.
                    if (pending == false)
                    {
                        if (connectArgs.SocketError == SocketError.Success)
                        {
                            OnConnected(this, connectArgs);
                        }
                        else
                        {
                            // A synchronous failure skips OnConnected and is reported only through
                            // outInfo and the false return.
                            err = connectArgs.SocketError;
                        }
                    }

                    if (err != SocketError.Success)
                    {
                        outInfo = ErrorInfo.From(err, ErrorCode.OperationFailed_Generic, string.Empty);
                        result = false;
                    }
                }
                catch (SocketException e)
                {
                    outInfo = ErrorInfo.From(e.SocketErrorCode, ErrorCode.OperationFailed_Category_Local, e.Message);
                    result = false;
                }
                catch (Exception e)
                {
                    outInfo = ErrorInfo.From(SocketError.SocketError, ErrorCode.OperationFailed_Category_Local, e.Message);
                    result = false;
                }
                finally
                {
                    // Any failure, including the address errors thrown above, brings the instance
                    // back to Cleaned so the caller can retry.
                    if (result == false)
                    {
                        CloseSocket();
                        Cleanup();
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Disconnects without queuing events, then polls every 10 ms until Cleaned. Pending user
        /// callbacks therefore run on the calling thread. On a fresh instance this takes two polls:
        /// the first moves Disconnecting to Disconnected and the second cleans up.
        /// </summary>
        private void Internal_LeaveUntilCleaned()
        {
            ProcessDisconnecting(
                ErrorInfo.From(
                    ErrorCode.Success,
                    ErrorCode.Shutdown_Category_LocalHasRequested,
                    string.Empty),
                true);

            while (true)
            {
                lock(mClientCS)
                {
                    if (mClientState == ChatClientState.Cleaned)
                    {
                        break;
                    }
                }

                Internal_Poll();
                Thread.Sleep(10);
            }

            Cleanup();
        }
        /// <summary>
        /// Requires Connected and a joined channel, and limits chat.Length, a count of characters,
        /// to Config.MaxChatLength; any violation throws to the caller. The encoded message is only
        /// queued and goes out on the next Poll.
        /// </summary>
        private void Internal_ChatToChannel(string chat)
        {
            lock(mClientCS)
            {
                if (mClientState != ChatClientState.Connected)
                {
                    throw new Exception("Not connected.");
                }

                if (mJoinedChannelId == SessionId.None)
                {
                    throw new Exception(string.Format("Invalid channel. channelId: {0}", mJoinedChannelId));
                }

                if (chat.Length > Config.MaxChatLength)
                {
                    throw new Exception(string.Format("Maximum chat size if {0} byte.", Config.MaxChatLength));
                }

                PushBackToSendStream(ProtocolEncoder.Encode_ChatToChannel(chat, mJoinedChannelId));
            }
        }
        /// <summary>
        /// Same preconditions and length limit as ChatToChannel, but the message is addressed to a
        /// nickname instead of the channel id.
        /// </summary>
        private void Internal_Whisper(string toNickName, string message)
        {
            lock (mClientCS)
            {
                if (mClientState != ChatClientState.Connected)
                {
                    throw new Exception("Not connected.");
                }

                if (mJoinedChannelId == SessionId.None)
                {
                    throw new Exception(string.Format("Invalid channel. channelId: {0}", mJoinedChannelId));
                }

                if (message.Length > Config.MaxChatLength)
                {
                    throw new Exception(string.Format("Maximum chat size if {0} byte.", Config.MaxChatLength));
                }

                PushBackToSendStream(ProtocolEncoder.Encode_Whisper(toNickName, message));
            }
        }
        /// <summary>
        /// Handlers run on the I/O thread but only update state and queue callbacks. An unknown
        /// protocol id or a handler exception becomes a queued OnException callback, and the
        /// remaining messages are still processed. Handler return values are ignored.
        /// </summary>
        private void ProcessMessages(List<ReceivedMessage> messages)
        {
            lock (mClientCS)
            {
                foreach (var received in messages)
                {
                    try
                    {
                        ProtocolHandler handler;
                        if (mProtocolHandlers.TryGetValue(received.Protocol, out handler) == false)
                        {
                            throw new Exception(string.Format("Unknown protocol. id: {0}", received.Protocol));
                        }

                        if (handler != null)
                        {
                            handler(received.Message);
                        }
                    }
                    catch (Exception e)
                    {
                        AddUserWorkItem_OnException(e);
                    }
                }
            }
        }
        /// <summary>
        /// The payload holds the local nickname, the local session id and the channel id, in that
        /// order. Setting them makes IsJoinedChannel able to report true and queues the successful
        /// join event.
        /// </summary>
        private bool ProcessInternalProtocol_NotifyEnvironment(Message msg)
        {
            lock (mClientCS)
            {
                string nickName = msg.ReadString();
                SessionId id = msg.ReadSessionId();
                mJoinedChannelId = msg.ReadSessionId();

                mSessionInfo = new SessionInfo(id, nickName, false);

                AddUserWorkItem_OnJoinChannel(new JoinChannelEventArgs()
                {
                    ErrInfo = ErrorInfo.Success,
                    Session = mSessionInfo
                });
            }
            return true;
        }
        /// <summary>
        /// A server-initiated disconnect: the server's sub-error and text are wrapped under the
        /// from-server category and passed to the user through the join or leave event.
        /// </summary>
        private bool ProcessInternalProtocol_Shutdown(Message msg)
        {
            ErrorCode subError = msg.ReadErrorCode();
            string text = msg.ReadString();

            ProcessDisconnecting(ErrorInfo.From(
                ErrorCode.ManualDisconnect_Category_FromServer,
                subError,
                text), false);

            return true;
        }
        /// <summary>
        /// Chat and whisper failures go to OnChat or OnWhisper with only ErrInfo set, and the
        /// connection stays open. Every other category disconnects.
        /// </summary>
        private bool ProcessInternalProtocol_OperationFailed(Message msg)
        {
            ErrorCode contentProtocol = msg.ReadErrorCode();
            ErrorCode subError = msg.ReadErrorCode();
            string text = msg.ReadString();

            switch (contentProtocol)
            {
                case ErrorCode.OperationFailed_Category_Chat:
                    {
                        AddUserWorkItem_OnChat(new ChatEventArgs()
                        {
                            ErrInfo = ErrorInfo.From(contentProtocol, subError, text)
                        });
                    }
                    break;

                case ErrorCode.OperationFailed_Category_Whisper:
                    {
                        AddUserWorkItem_Whisper(new WhisperEventArgs()
                        {
                            ErrInfo = ErrorInfo.From(contentProtocol, subError, text)
                        });
                    }
                    break;

                default:
                    ProcessDisconnecting(
                        ErrorInfo.From(contentProtocol, subError, text),
                        false);
                    break;
            }
            return true;
        }
        /// <summary>
        /// The count is read as Int16 and each entry is a nickname followed by a session id. The
        /// third SessionInfo argument is false only for the local session. The event gets a copied
        /// list, so later membership changes do not alter what the handler sees.
        /// </summary>
        private bool ProcessInternalProtocol_SessionListInChannel(Message msg)
        {
            short count = msg.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                string nickName = msg.ReadString();
                SessionId id = msg.ReadSessionId();

                mSessionListInChannel.Add(id, new SessionInfo(id, nickName, mSessionInfo.SessionId != id));
            }

            AddUserWorkItem_OnSessionListInChannel(new SessionListInChannelEventArgs()
            {
                SessionList = new List<SessionInfo>(mSessionListInChannel.Values)
            });
            return true;
        }
        /// <summary>
        /// Ignored until NotifyEnvironment has set the local session, so joins reported before the
        /// client knows its own identity are dropped. The trailing session id is read and
        /// discarded.
        /// </summary>
        private bool ProcessInternalProtocol_SessionJoinedChannel(Message msg)
        {
            string nickname = msg.ReadString();
            SessionId id = msg.ReadSessionId();
            msg.ReadSessionId();

            lock (mClientCS)
            {
                if (mSessionInfo == SessionInfo.None)
                {
                    return true;
                }

                SessionInfo newSession = new SessionInfo(id, nickname, true);
                mSessionListInChannel.Add(newSession.SessionId, newSession);

                AddUserWorkItem_OnJoinChannel(new JoinChannelEventArgs()
                {
                    ErrInfo = ErrorInfo.Success,
                    Session = newSession
                });
            }
            return true;
        }
        /// <summary>
        /// An id not in the member list resolves to the local session through GetSessionInfo.
        /// </summary>
        private bool ProcessInternalProtocol_SessionLeaveChannel(Message msg)
        {
            msg.ReadString();
            SessionId id = msg.ReadSessionId();
            msg.ReadSessionId();

            SessionInfo leave = GetSessionInfo(id);

            AddUserWorkItem_OnLeaveChannel(new LeaveChannelEventArgs()
            {
                ErrInfo = ErrorInfo.Success,
                Session = leave
            });
            return true;
        }
        /// <summary>
        /// The payload is the sender's session id followed by the content type. Raw content and
        /// types not listed here are accepted without queuing any event.
        /// </summary>
        private bool ProcessInternalProtocol_Relay(Message msg)
        {
            SessionId id = msg.ReadSessionId();
            ContentProtocol contentProtocol = msg.ReadContentProtocol();
            switch (contentProtocol)
            {
                case ContentProtocol.Chat:
                    ProcessContentProtocol_Chat(id, msg);
                    break;
                case ContentProtocol.Whisper:
                    ProcessContentProtocol_Whisper(msg);
                    break;
                case ContentProtocol.Raw:
                    break;
            }
            return true;
        }
        private bool ProcessInternalProtocol_SystemNotification(Message msg)
        {
            SystemNotificationType messageType = msg.ReadSystemNotificationType();
            string text = msg.ReadString();

            AddUserWorkItem_SystemNotification(new SystemNotificationEventArgs()
            {
                Type = messageType,
                Message = text
            });
            return true;
        }
        /// <summary>
        /// The sender is resolved by id, falling back to the local session when the id is unknown.
        /// </summary>
        private bool ProcessContentProtocol_Chat(SessionId from, Message msg)
        {
            string chatting = msg.ReadString();

            SessionInfo info = GetSessionInfo(from);

            AddUserWorkItem_OnChat(new ChatEventArgs()
            {
                From = info,
                Message = chatting
            });
            return true;
        }
        /// <summary>
        /// The whisper sender is marked as "not me" unless its nickname equals the local nickname
        /// under string.CompareTo.
        /// </summary>
        private bool ProcessContentProtocol_Whisper(Message msg)
        {
            string fromNickName = msg.ReadString();
            string toNickName = msg.ReadString();
            string chatting = msg.ReadString();

            // From SessionInfo 정보가 모자름 SessionId.None으로 셋팅
            WhisperEventArgs whisperArg = new WhisperEventArgs();
            whisperArg.From = new SessionInfo(SessionId.None, fromNickName, fromNickName.CompareTo(mSessionInfo.NickName) != 0);
            whisperArg.To = new SessionInfo(SessionId.None, toNickName, true);
            whisperArg.Message = chatting;

            AddUserWorkItem_Whisper(whisperArg);
            return true;
        }
        /// <summary>
        /// Client poll method.
        /// use Function pointer.
        /// </summary>
        /// <returns>Process count.</returns>
        public int Poll()
        {
            return Internal_Poll();
        }

        /// <summary>
        /// 이미 연결 상태인 경우 호출되면 Exception을 반환합니다.
        /// </summary>
        public bool JoinChannel(ChatClientJoinArgs args, out ErrorInfo outInfo)
        {
            return Internal_Join(args, out outInfo);
        }
        /// <summary>
        /// Clean channel info. and disconnect socket.
        /// </summary>
        public void LeaveChannel()
        {
            ProcessDisconnecting(ErrorInfo.From(ErrorCode.Success, ErrorCode.Shutdown_Category_LocalHasRequested, string.Empty));
        }
        /// <summary>
        /// Send chatting to channel.
        /// </summary>
        public void ChatToChannel(string chat)
        {
            Internal_ChatToChannel(chat);
        }
        /// <summary>
        /// Whisper to channel.
        /// </summary>
        /// <param name="toNickName">nickname to send to the content.</param>
        /// <param name="message">content.</param>
        public void Whisper(string toNickName, string message)
        {
            Internal_Whisper(toNickName, message);
        }

        public bool Connected
        {
            get
            {
                // Read without the lock, so the value can change right after it is returned.
                return mClientState == ChatClientState.Connected;
            }
        }
        public bool IsJoinedChannel
        {
            get
            {
                return Connected && mJoinedChannelId > SessionId.HeartBeat;
            }
        }
        public SessionInfo Session
        {
            get
            {
                return mSessionInfo;
            }
        }

        #region Callback

        /// <summary>
        /// Public delegate fields invoked from Poll. The null check happens when the callback runs,
        /// not when it is queued, so a handler assigned before Poll still receives events queued
        /// earlier.
        /// </summary>
        public SessionListInChannelHandler OnSessionListInChannel;
        public JoinChannelEventHandler OnJoinChannel;
        public LeaveChannelEventHandler OnLeaveChannel;
        public ChatEventHandler OnChat;
        public WhisperEventHandler OnWhisper;
        public SystemNotificationEventHandler OnSystemNotification;
        public ExceptionEventHandler OnException;

        private bool ValidateCertificate(
            object sender,
            X509Certificate cert,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }
        /// <summary>
        /// Runs on a socket completion thread, or synchronously from Internal_Join. It returns if
        /// the socket was closed in the meantime, and a failed connect takes the disconnect path,
        /// which reports a failed join. The TLS handshake below is synchronous and holds the lock
        /// while it runs.
        /// </summary>
        private void OnConnected(object sender, SocketAsyncEventArgs args)
        {
            lock (mClientCS)
            {
                if (mIsClosedSocket)
                {
                    return;
                }

                if (args.SocketError != SocketError.Success)
                {
                    ProcessDisconnecting(
                        ErrorInfo.From(
                            args.SocketError,
                            ErrorCode.Shutdown_Category_LocalHasRequested,
                            ErrorCode.OperationFailed_Generic,
                            "Connect failed."), false);
                    return;
                }
                try
                {
                    mSslStream = new SslStream(
                        mSocketClient.GetStream(),
                        false,
                        ValidateCertificate);

                    mSslStream.AuthenticateAsClient(
                        "talrobex",
                        null,
                        SslProtocols.Tls,
                        false);

                    // This must come before queuing the authenticate message, because
                    // PushBackToSendStream drops data unless the state is Connected.
                    ChangeState(ChatClientState.Connected);

                    PushBackToSendStream(ProtocolEncoder.Encode_C2S_Authenticate(
                        mJoinArgs.ChannelType,
                        mJoinArgs.ChannelUUID,
                        mJoinArgs.AuthInfo));

                    // Starts the read loop now; the queued authenticate bytes are written on the
                    // next Poll.
                    IssueReceive();
                }
                catch (Exception e) when (e is AuthenticationException || e is IOException)
                {
                    ProcessDisconnecting(
                        ErrorInfo.From(
                            ErrorCode.OperationFailed_Generic,
                            ErrorCode.OperationFailed_Category_Local,
                            e.Message), false);
                    return;
                }
            }
        }
        /// <summary>
        /// The flag is cleared first so the IssueSend call below can start the next write. The
        /// async state gives the exact byte count to pop from the in-flight buffer, and any failure
        /// disconnects.
        /// </summary>
        private void OnSent(IAsyncResult result)
        {
            lock (mClientCS)
            {
                mIsDoingIssueSendOperation = false;

                try
                {
                    int count = (int)result.AsyncState;
                    mSslStream.EndWrite(result);

                    if (mIsClosedSocket)
                    {
                        return;
                    }

                    mDoingAsyncSendStream.PopFront(count);
                    IssueSend();
                }
                catch (Exception e)
                {
                    ProcessDisconnecting(
                        ErrorInfo.From(
                            ErrorCode.OperationFailed_Category_Local,
                            e.Message),
                        false);
                }
            }
        }
        /// <summary>
        /// A read of zero bytes means the server closed the connection. Otherwise the bytes are
        /// appended, complete frames are extracted and dispatched, and only then is the next read
        /// started, so messages are handled in the order they arrived.
        /// </summary>
        private void OnReceived(IAsyncResult result)
        {
            lock (mClientCS)
            {
                mIsDoingIssueRecvOperation = false;

                try
                {
                    int countForRead = (result.AsyncState as SslStream).EndRead(result);

                    if (mIsClosedSocket)
                    {
                        return;
                    }

                    if (countForRead <= 0)
                    {
                        ProcessDisconnecting(
                            ErrorInfo.From(
                                ErrorCode.Success,
                                ErrorCode.DisconnectedFromRemote_ForcibleClosed,
                                "Disconnected from server."),
                            false);
                        return;
                    }

                    mReceiveStream.PushBack(mReceiveSocketBuffer, 0, countForRead);

                    List<ReceivedMessage> messages;
                    if (ExtractMessage(out messages) == false)
                    {
                        ProcessDisconnecting(
                            ErrorInfo.From(
                                ErrorCode.Shutdown_Category_LocalHasRequested,
                                ErrorCode.Shutdown_Category_ReceiveReceiveStreamInfoBrokenHasOccurred,
                                "Local receive stream is broken."),
                            false);

                        return;
                    }

                    ProcessMessages(messages);
                    IssueReceive();
                }
                catch (Exception e)
                {
                    ProcessDisconnecting(
                        ErrorInfo.From(
                            ErrorCode.OperationFailed_Category_Local,
                            e.Message),
                        false);

                    return;
                }
            }
        }
        /// <summary>
        /// The lock is needed because this runs from I/O threads while Poll removes items on the
        /// caller's thread.
        /// </summary>
        private void AddUserWorkItem(Action userWorkItem)
        {
            lock (mClientCS)
            {
                mUserWorkItems.Add(userWorkItem);
            }
        }
        private void AddUserWorkItem_OnSessionListInChannel(SessionListInChannelEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnSessionListInChannel != null)
                    {
                        OnSessionListInChannel(args);
                    }
                });
        }
        private void AddUserWorkItem_OnJoinChannel(JoinChannelEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnJoinChannel != null)
                    {
                        OnJoinChannel(args);
                    }
                });
        }
        private void AddUserWorkItem_OnLeaveChannel(LeaveChannelEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnLeaveChannel != null)
                    {
                        OnLeaveChannel(args);
                    }
                });
        }
        private void AddUserWorkItem_OnChat(ChatEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnChat != null)
                    {
                        OnChat(args);
                    }
                });
        }
        private void AddUserWorkItem_Whisper(WhisperEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnWhisper != null)
                    {
                        OnWhisper(args);
                    }
                });
        }
        private void AddUserWorkItem_SystemNotification(SystemNotificationEventArgs args)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnSystemNotification != null)
                    {
                        OnSystemNotification(args);
                    }
                });
        }
        private void AddUserWorkItem_OnException(Exception e)
        {
            AddUserWorkItem(
                () =>
                {
                    if (OnException != null)
                    {
                        OnException(e);
                    }
                });
        }
        #endregion
    }
}
