namespace BackEnd.Chat
{
	/// <summary>
	/// 서버에서 관리되는 세션 정보 클래스.
	/// 참조형(reference) 관리됨.
	/// </summary>
	public class SessionInfo
	{
		/// <summary>
		/// 아무것도 아님을 의미하는 정적 인스턴스.
		/// </summary>
		public static readonly SessionInfo None = new SessionInfo(SessionId.None, string.Empty, true);

		/// <summary>
		/// 서버에서 발급한 세션 아이디.
		/// </summary>
		internal SessionId SessionId;
		/// <summary>
		/// 사용자의 닉네임.
		/// </summary>
		public string NickName { get; private set; } = string.Empty;
		/// <summary>
		/// 원격(클라인트로 부터) 여부.
		/// </summary>
		public bool IsRemote { get; private set; } = true;

		/// <summary>
		/// <see cref="SessionInfo"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		/// <param name="sessionId">서버에서 발급한 세션 아이디.</param>
		/// <param name="nickName">사용자의 닉네임.</param>
		/// <param name="isRemote">클라이언트로 부터의 인스턴스인지 확인</param>
		internal SessionInfo(SessionId sessionId, string nickName, bool isRemote = true)
		{
			this.SessionId = sessionId;
			this.NickName = nickName;
			this.IsRemote = isRemote;
		}

		/// <summary>
		/// 세션 정보를 문자열 표현으로 반환합니다.
		/// </summary>
		/// <returns>닉네임 및 IsRemote 필드 값.</returns>
		public override string ToString()
		{
			return string.Format("NickName: {0}, IsRemote: {1}", this.NickName, this.IsRemote);
		}

		/// <summary>
		/// 세션 정보가 같은지 비교합니다.
		/// </summary>
		/// <param name="rhs">비교 될 세션 정보</param>
		/// <exception cref="System.ArgumentException">세션이 Null 일 경우</exception>
		/// <returns></returns>
		public bool Equals(SessionInfo rhs)
		{
			if (rhs == null)
			{
				// A null argument throws instead of returning false.
				throw new System.ArgumentException("Arugument is null");
			}

			// CompareTo compares using the current culture, and a null NickName here throws
			// NullReferenceException.
			return (this.SessionId == rhs.SessionId) && (this.NickName.CompareTo(rhs.NickName) == 0);
		}

		/// <summary>
		/// 해쉬코드를 반환합니다.
		/// </summary>
		/// <returns>해쉬코드.</returns>
		public override int GetHashCode()
		{
			// The hash uses only SessionId, which agrees with Equals because equal sessions always
			// have equal ids.
			return -1268064950 + this.SessionId.GetHashCode();
		}
	}
}
