namespace BackEnd.Chat
{
	/// <summary>
	/// These values are readonly statics read at startup, so they cannot be changed while the
	/// client is running.
	/// </summary>
	internal class Config
	{
		/// <summary>
		/// 내부 프로토콜 버전.
		/// </summary>
		static public readonly uint InternalProtocolVersion = 33;

		/// <summary>
		/// 소켓 수신 버퍼 크기.
		/// </summary>
		static public readonly int SocketRecvSocketBufferSize = 16384;
		/// <summary>
		/// 소켓 송신 버퍼 크기.
		/// </summary>
		static public readonly int SocketSendSocketBufferSize = 16384;

		/// <summary>
		/// Nagle's Algorithm 사용에 대한 플래그. 기본은 사용하지 않음(true).
		/// 사용하고자 하면 false로 설정.
		/// 참고자료 : https://en.wikipedia.org/wiki/Nagle%27s_algorithm
		/// </summary>
		static public readonly bool SocketTcpNoDelay = true;

		/// <summary>
		/// 전체 메시지 송신 처리 주기.
		/// </summary>
		static public readonly int IssueSendEverySessionIntervalMs = 1; // ms.

		/// <summary>
		/// 페이로드에 담을 수 있는 최대 사이즈
		/// </summary>
		static public readonly int MaxPayloadLength = SocketRecvSocketBufferSize * 2;
		/// <summary>
		/// 페이로드 길이 크기.
		/// </summary>
		static public readonly int PayloadLengthSize = 4; // UInt32

		/// <summary>
		/// 채팅 문자열 최대 길이. (바이트 단위)
		/// </summary>
		static public readonly int MaxChatLength = 255;
	}
}
