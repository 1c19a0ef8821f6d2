namespace BackEnd.Chat
{
	/// <summary>
	/// 채팅 상태.
	/// </summary>
	internal enum ChatClientState
	{
		/// <summary>
		/// 기본 상태
		/// </summary>
		Cleaned,
		/// <summary>
		/// 채팅 연결 중.
		/// </summary>
		Connecting,
		/// <summary>
		/// 채팅 연결 완료
		/// </summary>
		Connected,
		/// <summary>
		/// 채팅 연결 해제 중
		/// </summary>
		Disconnecting,
		/// <summary>
		/// 채팅 연결 해제
		/// </summary>
		Disconnected
	}
}
