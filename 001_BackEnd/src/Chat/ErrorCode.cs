using System;

namespace BackEnd.Chat
{
	/// <summary>
	/// 정적으로 관리되는 에러 코드.
	/// </summary>
	public enum ErrorCode : ushort
	{
		/// <summary>
		/// 성공을 의미합니다.
		/// </summary>
		Success = 0,
		/// <summary>
		/// 예외 발생을 의미합니다.
		/// </summary>
		Exception,
		/// <summary>
		/// 네트워크 관련 수신 송신 처리 오류.
		/// </summary>
		SocketOperationError,
		/// <summary>
		/// 내부 서버 오류.
		/// </summary>
		OperationFailed_Category_InternalServerError,
		/// <summary>
		/// 소켓/스트림 관련 오류 시작 범위.
		/// </summary>
		OperationFailed_Category_Chat,
		/// <summary>
		/// Whisper failures also fall in the category range below RESERVED_CATEGORY_LOWER_VALUE.
		/// </summary>
		OperationFailed_Category_Whisper,
		OperationFailed_Category_Local,
		Shutdown_Category_LocalHasRequested,
		ManualDisconnect_Category_FromServer,
		Shutdown_Category_ReceiveReceiveStreamInfoBrokenHasOccurred,
		/// <summary>
		/// 분류 에러 범위.
		/// </summary>
		RESERVED_CATEGORY_LOWER_VALUE = 0xFF,

		/// <summary>
		/// 잘못된 인증으로 인해 실패했습니다.
		/// </summary>
		AuthenticationFailed = 0x100,
		/// <summary>
		/// 잘못된 전송으로 인해 실패했습니다.
		/// </summary>
		BrokenStream,
		/// <summary>
		/// 서버로의 연결 종료.
		/// </summary>
		DisconnectFromLocal,
		/// <summary>
		/// 사용자로 부터의 연결 종료.
		/// </summary>
		DisconnectFromRemote,
		/// <summary>
		/// 잘못된 메시지로 인해 실패했습니다.
		/// </summary>
		InvalidMessage,
		/// <summary>
		/// 잘못된 작업으로 인해 실패했습니다.
		/// </summary>
		InvalidOperation,
		/// <summary>
		/// 잘못된 세션입니다.
		/// </summary>
		InvalidSession,
		/// <summary>
		/// 채널 내 연결 시간이 초과됨. (채팅 channelKeepAliveTimeMs로 설정된 시간이 Timeout 됨.)
		/// </summary>
		ChannelTimeout,
		/// <summary>
		/// 채팅 제한입니다.
		/// </summary>
		BannedChat,
        /// <summary>
        /// 중복 로그인입니다.
        /// </summary>
        DuplicateConnection,
		OperationFailed_Generic,
		DisconnectedFromRemote_ForcibleClosed,
	}
}
