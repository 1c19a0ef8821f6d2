namespace BackEnd.Chat
{
	/// <summary>
	/// 클라이언트(사용자) 정보 클래스.
	/// </summary>
	public class AuthClientInfo : System.ICloneable
	{
		/// <summary>
		/// 앱 아이디.
		/// </summary>
		public string ClientAppId = string.Empty;
		/// <summary>
		/// OAuth 토큰.
		/// </summary>
		public string AccessToken = string.Empty;
		/// <summary>
		/// OS 버전.
		/// </summary>
		public string OsVersion = string.Empty;
		/// <summary>
		/// 디바이스 사용자 아이디.
		/// </summary>
		public string Device = string.Empty;
		/// <summary>
		/// 디바이스 날짜.
		/// </summary>
		public string ClientDate = string.Empty;
		/// <summary>
		/// 클라이언트 정보의 필드 데이터를 바탕으로 암호화된 코드.
		/// </summary>
		public string Signature = string.Empty;

		/// <summary>
		/// 복사 생성.
		/// </summary>
		/// <returns>현재 인스턴스를 복사하여 생성된 인스턴스.</returns>
		public object Clone()
		{
			// Strings are immutable, so copying the references produces an independent copy.
			return new AuthClientInfo()
            {
				ClientAppId = this.ClientAppId,
				AccessToken = this.AccessToken,
				OsVersion = this.OsVersion,
				Device = this.Device,
				ClientDate = this.ClientDate,
				Signature = this.Signature,
			};
		}
	}
}
