using System.Net.Sockets;

namespace BackEnd.Chat
{
	/// <summary>
	/// 에러 정보. 실패/성공 여부와 실패 원인에 대한 값이 담겨있다.
	/// </summary>
	public class ErrorInfo
    {
		/// <summary>
		/// 성공을 의미하는 에러 정보.
		/// </summary>
		static public readonly ErrorInfo Success = new ErrorInfo()
        {
			Category = ErrorCode.Success,
			Detail = ErrorCode.Success,
			SocketErrorCode = SocketError.Success,
			Reason = string.Empty,
		};

		/// <summary>
		/// 내부에서 일어난 동작에 대한 에러 분류.
		/// </summary>
		public ErrorCode Category { get; set; }
		/// <summary>
		/// 더 상세한 에러 분류.
		/// </summary>
		public ErrorCode Detail { get; set; }
		/// <summary>
		/// 소켓 연결시 발생하는 에러.
		/// </summary>
		public SocketError SocketErrorCode { get; set; }

		/// <summary>
		/// 추가 정보.
		/// </summary>
		public string Reason { get; set; }

		/// <summary>
		/// The "Deatil" label is part of the output text, and changing it changes the logged
		/// strings.
		/// </summary>
		public override string ToString()
        {
			return string.Format("Category: {0}, Deatil: {1}, SocketError: {2}, Reason: {3}", 
				Category.ToString(), Detail.ToString(), SocketErrorCode.ToString(), Reason);
		}

		/// <summary>
		/// <see cref="ErrorInfo"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		/// <param name="category">내부에서 일어난 동작에 대한 에러 분류.</param>
		/// <param name="reason">추가 이유.</param>
		/// <returns><see cref="ErrorInfo"/> 클래스의 초기화된 인스턴스.</returns>
		static public ErrorInfo From(ErrorCode category, string reason)
		{
			// Detail is given as 0, which is ErrorCode.Success, meaning no detail.
			return From(SocketError.Success, category, 0, reason);
		}

		/// <summary>
		/// <see cref="ErrorInfo"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		/// <param name="category">내부에서 일어난 동작에 대한 에러 분류.</param>
		/// <param name="detail">이유에 대한 에러 분류.</param>
		/// <param name="reason">추가 이유.</param>
		/// <returns><see cref="ErrorInfo"/> 클래스의 초기화된 인스턴스.</returns>
		static public ErrorInfo From(ErrorCode category, ErrorCode detail, string reason)
		{
			return From(SocketError.Success, category, detail, reason);
		}

		/// <summary>
		/// <see cref="ErrorInfo"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		/// <param name="sockError">소캣 수신/송신 처리에 대한 에러.</param>
		/// <param name="category">내부에서 일어난 동작에 대한 에러 분류.</param>
		/// <param name="reason">추가 이유.</param>
		/// <returns><see cref="ErrorInfo"/> 클래스의 초기화된 인스턴스.</returns>
		static public ErrorInfo From(SocketError sockError, ErrorCode category, string reason)
		{
			// Detail is given as 0 here as well, which is ErrorCode.Success.
			return From(sockError, category, 0, reason);
		}

		/// <summary>
		/// <see cref="ErrorInfo"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		/// <param name="sockError">소캣 수신/송신 처리에 대한 에러.</param>
		/// <param name="category">내부에서 일어난 동작에 대한 에러 분류.</param>
		/// <param name="detail">이유에 대한 에러 분류.</param>
		/// <param name="reason">추가 이유.</param>
		/// <returns><see cref="ErrorInfo"/> 클래스의 초기화된 인스턴스.</returns>
		static public ErrorInfo From(SocketError sockError, ErrorCode category, ErrorCode detail, string reason)
		{
			return new ErrorInfo()
            {
				SocketErrorCode = sockError,
				Category = category,
				Detail = detail,
				Reason = reason,
			};
        }
	}
}
