namespace BackEnd.Chat
{
	/// <summary>
	/// 프로토콜 인코딩 처리.
	/// </summary>
	internal sealed class ProtocolEncoder
	{
		/// <summary>
		/// 메시지에 부가정보 설정.
		/// </summary>
		/// <param name="msg">메시지 인스턴스</param>
		/// <returns>부가 정보를 추가한 메시지</returns>
		static public Message AddPayloadLength(Message msg)
		{
			var writeMsg = new Message();

			// Writes a 4-byte Int32 length prefix (PayloadLengthSize) that counts only the body,
			// not the prefix itself.
			writeMsg.Write(msg.Length);
			writeMsg.Write(msg);

			return writeMsg;
		}

		/// <summary>
		/// 인증정보를 설정한 메시지를 반환합니다.
		/// </summary>
		/// <param name="authInfo">인증정보</param>
		/// <returns>인증정보를 설정한 메시지</returns>
		static public Message Encode_C2S_Authenticate(ChannelType channelType, string channelUUID, AuthClientInfo authInfo)
		{
			Message msg = new Message();

			msg.Write(InternalProtocol.C2S_Authenticate);
			// The protocol version follows the opcode as a UInt32, and the server rejects the
			// connection if the versions do not match.
			msg.Write(Config.InternalProtocolVersion);
			msg.Write(channelType);
			msg.Write(channelUUID);
			msg.Write(authInfo);

			return AddPayloadLength(msg);
		}

		/// <summary>
		/// 채팅 내용을 설정한 메시지를 반환합니다.
		/// </summary>
		/// <param name="chat">채팅 문자열</param>
		/// <param name="channelId">채팅 문자를 수신할 채널 세션 아이디</param>
		/// <returns>채팅 문자설정한 메시지</returns>
		static public Message Encode_ChatToChannel(string chat, SessionId channelId)
		{
			// channelId is not written to the message; the body contains only the opcode, the
			// content type and the text.
			Message msg = new Message();

			msg.Write(InternalProtocol.C2S_Message);
			msg.Write(ContentProtocol.Chat);
			msg.Write(chat);

			return AddPayloadLength(msg);
		}

		public static Message Encode_Whisper(string toNickName, string message)
		{
			Message msg = new Message();

			msg.Write(InternalProtocol.C2S_Message);
			msg.Write(ContentProtocol.Whisper);
			// The recipient nickname comes before the message text, and the reader must use the
			// same order.
			msg.Write(toNickName);
			msg.Write(message);

			return AddPayloadLength(msg);
		}
	}
}
