namespace BackEnd.Chat
{
	/// <summary>
	/// 채팅 및 귓속말 프로토콜 설정.
	/// </summary>
	internal enum ContentProtocol : sbyte
	{
		/// <summary>
		/// 사용자 정의 프로토콜 용도.
		/// </summary>
		Raw = 1,
		/// <summary>
		/// 채팅. 텍스트 기반 대화.
		/// </summary>
		Chat,
		/// <summary>
		/// 귓속말.
		/// </summary>
		Whisper,
		/// <summary>
		/// 콘텐츠 프로토콜 범위의 끝.
		/// </summary>
		End
	}
}
