namespace BackEnd.Chat
{
	/// <summary>
	/// 예외처리 이벤트 핸들러.
	/// </summary>
	public delegate void ExceptionEventHandler(System.Exception e);

	/// <summary>
	/// 클라이언트 내 예외 처리 등의 Async 동작에 대한 예약어.
	/// </summary>
	internal enum InternalProtocol : sbyte
    {
		/// <summary>
		/// 아무 정보도 없음을 의미.
		/// </summary>
		Reserve = 0,
		/// <summary>
		/// SessionID 발급 요청.
		/// </summary>
		C2S_Authenticate,
		/// <summary>
		///  환경 설정 알림.
		/// </summary>
		NotifyEnvironment,
		/// <summary>
		///  클라이언트에 대한 셧다운 신호.
		/// </summary>
		Shutdown,
		/// <summary>
		/// 실패 메시지.
		/// </summary>
		OperationFailed,
		// 채널.
		/// <summary>
		/// 채널에 있는 사용자의 현재 세션 리스트.
		/// </summary>
		SessionListInChannel,
		/// <summary>
		/// 사용자가 채널에 입장.
		/// </summary>
		SessionJoinedChannel,
		/// <summary>
		/// 사용자가 채널에서 이탈.
		/// </summary>
		SessionLeaveChannel,
		/// <summary>
		/// 클라이언트에서 서버로 보내는 메시지 송신
		/// </summary>
		C2S_Message,
		/// <summary>
		/// 서버에서 클라이언트로 수신받는 메시지
		/// </summary>
		Relay,
		/// <summary>
		/// 서버 시스템 알림 메시지
		/// </summary>
		SystemNotification
	};

	/// <summary>
	/// 서버 시스템 알림 메시지 타입
	/// </summary>
	public enum SystemNotificationType : sbyte
	{
		/// <summary>
		/// 서비스에서 발급한 알림.
		/// </summary>
		GalriRex = 0x00,
		/// <summary>
		/// 고객사가 발송한 알림 메시지.
		/// </summary>
		Custom = 0x01
	};
}
