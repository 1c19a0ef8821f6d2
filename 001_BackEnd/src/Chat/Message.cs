using System;
using System.Text;


namespace BackEnd.Chat
{
	/// <summary>
	/// 메시지 클래스. Raw 바이트 배열 데이터를 다루는 방법을 제공한다.
	/// </summary>
	internal class Message
	{
		/// <summary>
		/// 버퍼.
		/// </summary>
		private byte[] mBuffer;
		/// <summary>
		/// 읽기 오프셋.
		/// </summary>
		private int mReadOffset;
		/// <summary>
		/// 쓰기 기능을 위한 오프셋.
		/// </summary>
		private int mWriteOffset;

		// Read 기능만 가능한 인스턴스에 적용.
		private readonly int mReadOnlyBufferOffset;
		/// <summary>
		/// A read-only instance wraps a caller's buffer and rejects every Write.
		/// </summary>
		private readonly bool mIsReadOnly;

		// 데이터 읽기 처리를 위해 사용하는 임시 버퍼.
		// 수신메시지 1개를 분석하는 것에서 할당을 피하자. (16 Byte 면 ?)
		private byte[] mReadTempBuffer = new byte[16];
		// 데이터 쓰기 처리를 위해 사용하는 임시 버퍼.
		// 송신메시지 1개를 구성하는 것에서 할당을 피하자. (16 Byte 면 ?)
		private byte[] mWriteTempBuffer = new byte[16];

		/// <summary>
		/// 기본 생성자
		/// 쓰기 기능 지원.
		/// </summary>
		public Message()
		{
			// 1k.
			mBuffer = new byte[1024];
			mIsReadOnly = false;
		}
		/// <summary>
		/// 읽기 시작 오프셋 초기화 생성자
		/// 읽기 기능만 지원.
		/// </summary>
		/// <param name="data">컨테이너 버퍼</param>
		/// <param name="offset">컨테이너 버퍼기준 읽기 처리를 시작할 오프셋</param>
		/// <param name="length">컨테이너 버퍼 기준 읽기 처리를 시작할 오프셋부터 크기 길이</param>
		public Message(byte[] data, int offset, int length)
		{
			mBuffer = data;
			// The reader starts at 0 relative to the offset; the real index is mReadOffset +
			// mReadOnlyBufferOffset.
			mReadOffset = 0; // mReadOffset은 호출자가 설정한다. 0이면 data[0], index | uint32
			// Length equals the readable byte count, so ReadableLength starts at length.
			mWriteOffset = length; // mWriteOffset은 호출자가 설정한다. data.size - 1, last index
			mReadOnlyBufferOffset = offset; // 매핑되는 버퍼의 실제 readable 시작지점
			mIsReadOnly = true;
		}

		/// <summary>
		/// Message 버퍼의 수신 버퍼에 담긴 content를 byte 배열로 반환합니다.
		/// </summary>
		/// <returns>Message 수신 버퍼에 담긴 content data (byte[])</returns>
		public byte[] ToArray()
		{
			// A read-only instance's content starts at mReadOnlyBufferOffset in the container; a
			// write-mode instance's offset is 0.
			byte[] data = new byte[this.Length];
			Buffer.BlockCopy(mBuffer, mReadOnlyBufferOffset, data, 0, this.Length);
			return data;
		}

		#region Internal operation functions
		///
		/// 값 setter
		/// 
		/// <param name="numBytes"></param>
		private void FillBuffer(int numBytes)
		{
			if (this.mReadTempBuffer != null)
			{
				// The temp buffer is 16 bytes, so a single primitive read can be at most 16 bytes.
				if (numBytes < 0 || numBytes > this.mReadTempBuffer.Length)
				{
					throw new ArgumentOutOfRangeException("numBytes");
				}
			}

			// numBytes 만큼 버퍼 착오 없이 채운다.
			Read(mReadTempBuffer, 0, numBytes);
		}

		private void Read(byte[] dst, int dstOffset, int size)
		{
			// 복사 가능한 데이터 사이즈를 넘어서면 예외가 발생한다.
			if (this.ReadableLength < size)
			{
				throw new OverflowException("Stream length less then numBytes.");
			}

			// The offset into the shared container has to be added here, because mReadOffset is
			// relative to it.
			Buffer.BlockCopy(mBuffer, mReadOffset + this.mReadOnlyBufferOffset, dst, dstOffset, size);
			mReadOffset += size;
		}
		#endregion

		#region Interface.
		/// <summary>
		/// 쓰여진 배열 데이터의 길이.
		/// </summary>
		public int Length { get { return this.mWriteOffset; } }

		/// <summary>
		/// 읽기 기능 지원시 어떤 배열 인덱스를 읽을지 오프셋을 조정하기 위한 프로퍼티.
		/// </summary>
		public int ReadOffset
        {
			get
            {
				return this.mReadOffset;
			}
			set
            {
				// 읽기 오프셋은 ReadableLength 까지만 지원한다.
				this.mReadOffset = Math.Min(mWriteOffset, value);
			}
        }

		/// <summary>
		/// 읽기 가능한 길이.
		/// </summary>
		public int ReadableLength { get { return Math.Max(this.mWriteOffset - this.mReadOffset, 0); } }

        ///
        /// 쓰기 가능한 길이.
        /// 
        private int WritableLength { get { return Math.Max(this.mBuffer.Length - this.mWriteOffset, 0); } }

        /// <summary>
        /// 실제 버퍼 쓰기가 처리된 인덱스부터 쓰인 사이즈만큼의  연속된 메모리.
        /// </summary>
        public ArraySegment<byte> Data
		{
			get
			{
				return new ArraySegment<byte>(mBuffer, mReadOnlyBufferOffset, this.mWriteOffset);
			}
		}

		/// <summary>
		/// 실제 버퍼 읽기가 최초 시작하는 지점의 인덱스의 연속된 메모리.
		/// </summary>
		/// <param name="size">읽을 길이.</param>
		/// <returns>읽어들인 데이터의 바이트 형태.</returns>
		public byte[] Read(int size)
		{
			if (size > this.ReadableLength)
			{
				throw new OverflowException("Stream length less then numBytes.");
			}

			byte[] dst = new byte[size];
			this.Read(dst, 0, size);

			return dst;
		}

		/// <summary>
		/// 1 Byte 갖고온다.
		/// </summary>
		/// <returns>1 Byte</returns>
		public byte ReadByte()
		{
			this.FillBuffer(1);
			return this.mReadTempBuffer[0];
		}

		/// <summary>
		/// 1 Byte 갖고온다.
		/// </summary>
		/// <returns>1 Byte</returns>
		public SByte ReadSByte()
		{
			this.FillBuffer(1);
			return (SByte)this.mReadTempBuffer[0];
		}

		/// <summary>
		/// 2 Byte 갖고온다.
		/// </summary>
		/// <returns></returns>
		public Int16 ReadInt16()
		{
			this.FillBuffer(2);
			// BitConverter uses the machine's byte order, so the peer has to use the same order;
			// the writes below use it too.
			return BitConverter.ToInt16(this.mReadTempBuffer, 0);
		}

		/// <summary>
		/// 2 Byte 갖고온다.
		/// </summary>
		/// <returns></returns>
		public UInt16 ReadUInt16()
		{
			this.FillBuffer(2);
			return BitConverter.ToUInt16(this.mReadTempBuffer, 0);
		}

		/// <summary>
		/// 4 Byte 갖고온다.
		/// </summary>
		/// <returns>4 Byte</returns>
		public Int32 ReadInt32()
		{
			this.FillBuffer(4);
			return BitConverter.ToInt32(this.mReadTempBuffer, 0);
		}

		/// <summary>
		/// 4 Byte 갖고온다.
		/// </summary>
		/// <returns>4 Byte</returns>
		public UInt32 ReadUInt32()
		{
			this.FillBuffer(4);
			return BitConverter.ToUInt32(this.mReadTempBuffer, 0);
		}

		/// <summary>
		/// 문자열을 갖고온다.
		/// 일단 문자열 길이를 UInt16로 읽어서 읽어들인 문자열 길이 만큼 갖고온다.
		/// </summary>
		/// <returns>문자열</returns>
		public string ReadString()
		{
			// The wire format is a UInt16 byte count followed by UTF-8 bytes, so a string can be
			// at most 65535 bytes.
			UInt16 dataSize = this.ReadUInt16();
			if (dataSize == 0)
			{
				return string.Empty;
			}

			byte[] buffer = this.Read(dataSize);
			return Encoding.UTF8.GetString(buffer);
		}

		/// <summary>
		/// 채널 타입.
		/// </summary>
		/// <returns></returns>
		public ChannelType ReadChannelType()
		{
			return (ChannelType)this.ReadSByte();
		}

		/// <summary>
		/// 내부 프로토콜.
		/// </summary>
		/// <returns></returns>
		public InternalProtocol ReadInternalProtocol()
		{
			return (InternalProtocol)this.ReadSByte();
		}

		/// <summary>
		/// 컨텐츠 프로토콜.
		/// </summary>
		/// <returns></returns>
		public ContentProtocol ReadContentProtocol()
		{
			return (ContentProtocol)this.ReadSByte();
		}

		/// <summary>
		/// 서버에서 관리하는 로그인 세션 아이디.
		/// </summary>
		/// <returns></returns>
		public SessionId ReadSessionId()
		{
			// The session id is a 4-byte unsigned value, matching SessionId : uint.
			return (SessionId)this.ReadUInt32();
		}

		/// <summary>
		/// 내부에서 처리되는 에러 코드 (열거형)
		/// </summary>
		/// <returns></returns>
		public ErrorCode ReadErrorCode()
		{
			// The error code is 2 bytes, matching ErrorCode : ushort.
			return (ErrorCode)this.ReadUInt16();
		}

		/// <summary>
		/// 시스템 공지사항 타입.
		/// </summary>
		/// <returns></returns>
		public SystemNotificationType ReadSystemNotificationType() { return (SystemNotificationType)this.ReadSByte(); }
		#endregion

		#region Codec.

		/// <summary>
		/// Write하는 함수.
		/// </summary>
		/// <param name="rhs">write 할 데이터</param>
		/// <param name="offset">실제 writable한 오프셋</param>
		/// <param name="size">입력받은 데이터 싸이즈</param>
		public void Write(byte[] rhs, int offset, int size)
		{
			// write 기능 지원 여부.
			if (this.mIsReadOnly == true)
			{
				throw new InvalidOperationException("This message class can only read.");
			}

			// write 기능 버퍼 사이즈.
			if (this.WritableLength < size)
			{
				// 부족한 만큼 사이즈 설정.
				Array.Resize(ref this.mBuffer, (this.mBuffer.Length * 2 + size));
			}

			// write 처리.
			Buffer.BlockCopy(rhs, offset, mBuffer, this.mWriteOffset, size);
			this.mWriteOffset += size;
		}

		/// <summary>
		/// Write하는 함수.
		/// </summary>
		/// <param name="rhs">write 할 데이터</param>
		public void Write(byte[] rhs)
		{
			this.Write(rhs, 0, rhs.Length);
		}

		/// <summary>
		/// Byte를 쓰기.
		/// </summary>
		/// <param name="rhs"></param>
		public void Write(Byte rhs)
		{
			// GetBytes widens the value to 2 bytes and only the first is written, which is the low
			// byte on a little-endian machine.
			byte[] data = BitConverter.GetBytes((Int16)rhs);

			this.Write(data, 0, 1);
		}

		public void Write(SByte rhs)
		{
			byte[] data = BitConverter.GetBytes((Int16)rhs);

			this.Write(data, 0, 1);
		}

        /// <summary>
        /// Int16를 쓰기.
        /// </summary>
        /// <param name="rhs"></param>
        public void Write(Int16 rhs)
		{
			byte[] data = BitConverter.GetBytes(rhs);

			this.Write(data, 0, 2);
		}

		public void Write(UInt16 rhs)
		{
			byte[] data = BitConverter.GetBytes(rhs);

			this.Write(data, 0, 2);
		}

		/// <summary>
		/// Int32를 쓰기.
		/// </summary>
		/// <param name="rhs"></param>
		public void Write(Int32 rhs)
		{
			byte[] data = BitConverter.GetBytes(rhs);

			this.Write(data, 0, 4);
		}

		/// <summary>
		/// Int32를 쓰기.
		/// </summary>
		/// <param name="rhs"></param>
		public void Write(UInt32 rhs)
		{
			byte[] data = BitConverter.GetBytes(rhs);

			this.Write(data, 0, 4);
		}

		/// <summary>
		/// String을 쓰기.
		/// </summary>
		/// <param name="rhs"></param>
		public void Write(string rhs)
		{
			// An empty string is written as just the length 0, which is what ReadString treats as
			// string.Empty.
			if (rhs == string.Empty)
			{
				this.Write((UInt16)0);
				return;
			}

			byte[] data = Encoding.UTF8.GetBytes(rhs);
			// Convert.ToUInt16 throws OverflowException if the UTF-8 data is longer than 65535
			// bytes.
			this.Write(Convert.ToUInt16(data.Length));
			this.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Message를 쓰기.
		/// </summary>
		/// <param name="rhs"></param>
		public void Write(Message rhs)
		{
			this.Write(rhs.mBuffer, rhs.mReadOnlyBufferOffset, rhs.Length);
		}

		public void Write(ChannelType rhs)
		{
			this.Write(Convert.ToSByte(rhs));
		}

		public void Write(InternalProtocol rhs)
		{
			this.Write(Convert.ToSByte(rhs));
		}

		public void Write(ContentProtocol rhs)
		{
			this.Write(Convert.ToSByte(rhs));
		}

		public void Write(SessionId rhs)
		{
			this.Write(Convert.ToUInt32(rhs));
		}

		public void Write(AuthClientInfo rhs)
		{
			// The field order here is the wire order, and the server reads the fields back in this
			// order.
			this.Write(rhs.ClientAppId);
			this.Write(rhs.AccessToken);
			this.Write(rhs.OsVersion);
			this.Write(rhs.Device);
			this.Write(rhs.ClientDate);
			this.Write(rhs.Signature);
		}
		#endregion
	}
}
