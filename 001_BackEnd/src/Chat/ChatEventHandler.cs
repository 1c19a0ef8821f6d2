namespace BackEnd.Chat
{
	/// <summary>
	/// 채팅 이벤트 핸들러.
	/// </summary>
	public delegate void ChatEventHandler(ChatEventArgs args);
	/// <summary>
	/// 채널 조인 이벤트 핸들러.
	/// </summary>
	public delegate void JoinChannelEventHandler(JoinChannelEventArgs args);
	/// <summary>
	/// 채널 떠남 이벤트 핸들러.
	/// </summary>
	public delegate void LeaveChannelEventHandler(LeaveChannelEventArgs args);
	/// <summary>
	/// 채널에 참가한 참여자(Session) 목록 이벤트 핸들러.
	/// </summary>
	public delegate void SessionListInChannelHandler(SessionListInChannelEventArgs args);
	/// <summary>
	/// 귓속말 이벤트 핸들러.
	/// </summary>
	public delegate void WhisperEventHandler(WhisperEventArgs args);
	/// <summary>
	/// 시스템 알림 이벤트 핸들러.
	/// </summary>
	public delegate void SystemNotificationEventHandler(SystemNotificationEventArgs args);
}
