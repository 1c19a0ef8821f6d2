namespace BackEnd.Chat
{
	/// <summary>
	/// 수신받은 메시지.
	/// 수신받은 데이터를 내부 프로토콜 문자와 메시지로 분리.
	/// </summary>
	internal class ReceivedMessage
    {
		// 내부 프로토콜 문자.
		public InternalProtocol Protocol;
		// 나머지 메시지.
		public Message Message;

		public ReceivedMessage(byte[] data, int offset, int length)
        {
			// The message reads only the length bytes starting at offset; it does not copy the
			// container, so the container must stay unchanged while it is read.
			Message = new Message(data, offset, length);
        }
	}
}
