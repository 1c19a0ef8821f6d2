namespace BackEnd
{
	/// <summary>
	/// 연동 로그인 타입.
	/// </summary>
	public enum FederationType
	{
		/// <summary>
		/// 구글 연동.
		/// </summary>
		Google = 0,
		/// <summary>
		/// 페이스북 연동.
		/// </summary>
		Facebook = 1,
	}

	/// <summary>
	/// 굿즈 타입.
	/// </summary>
	public enum goodsType
    {
		/// <summary>
		/// 굿즈 테스트 1
		/// </summary>
		goods1 = 0,
		/// <summary>
		/// 굿즈 테스트 2
		/// </summary>
		goods2,
		/// <summary>
		/// 굿즈 테스트 3
		/// </summary>
		goods3,
	}

	/// <summary>
	/// iOS 인앱 개발 여부 
	/// </summary>
	public enum isDevelopment
	{
		/// <summary>
		/// 개발자 확인용
		/// </summary>
		iosDev = 0,
		/// <summary>
		/// 실제 사용자 확인용
		/// </summary>
		iosProd,
	}
}

namespace BackEnd.Chat
{
	/// <summary>
	/// 채널 타입
	/// </summary>
	public enum ChannelType : sbyte
	{
		/// <summary>
		/// 모든 클라이언트가 입장 가능합니다.
		/// </summary>
		Public = 0,
		/// <summary>
		/// 권한이 있는 그룹의 클라이언트만 입장 가능합니다.
		/// </summary>
		Guild,
		/// <summary>
		/// 권한이 있는 클라이언트만 입장 가능합니다.
		/// </summary>
		Private,
		/// <summary>
		/// 예약어(끝) 범위.
		/// </summary>
		End
	}
}
