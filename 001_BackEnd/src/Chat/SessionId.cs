namespace BackEnd.Chat
{
	/// <summary>
	/// 세션 아이디 상수
	/// </summary>
	public enum SessionId : uint
	{
		/// <summary>
		/// 없음을 의미합니다.
		/// </summary>
		None = 0,
		/// <summary>
		/// 시작 범위. 예약어 범위.
		/// </summary>
		Reserve = 94,
		HeartBeat = 95,

		/// <summary>
		/// 스트림을 식별할 채널 저장용(예약용)
		/// </summary>
		CandidateChannel = 96,
		/// <summary>
		/// 자기 자신을 의미합니다.
		/// </summary>
		LoopBack = 97,
		/// <summary>
		/// 시스템 서버를 의미합니다.
		/// </summary>
		Server = 98,
		/// <summary>
		/// 접속 된 모든 클라이언트를 의미합니다.
		/// </summary>
		EverySession = 99,
		/// <summary>
		/// 현재 채널의 모든 클라이언트를 의미합니다.
		/// </summary>
		All = 100,
		/// <summary>
		/// 끝 범위. 사용자 세션 ID는 여기서부터.
		/// </summary>
		WellKnownIdEnd = 101,
	}
}
