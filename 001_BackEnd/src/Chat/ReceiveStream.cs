using System;

namespace BackEnd.Chat
{
	/// <summary>
	/// 수신 스트림 클래스.
	/// </summary>
	internal class ReceiveStream
	{
		/// <summary>
		/// <see cref="ReceiveStream"/> 클래스의 인스턴스를 초기화합니다.
		/// </summary>
		public ReceiveStream()
		{
			mInternalBuffer = new byte[4096];
		}

		/// <summary>
		/// 버퍼 데이터 컨테이너.
		/// </summary>
		private byte[] mInternalBuffer;
		/// <summary>
		/// 읽어들일 데이터 처리 위치.
		/// </summary>
		private int mHead;

		/// <summary>
		/// 수신한 데이터의 길이.
		/// </summary>
		public int Length { get; private set; }
		/// <summary>
		/// 수신받을 수 있는 길이.
		/// </summary>
		public int Capacity { get { return this.mInternalBuffer.Length; } }

		/// <summary>
		/// 데이터 실제 처리하는 지점과 길이가 맞지 않음
		/// </summary>
		private int ActualLength { get { return mHead + this.Length; } }

		/// <summary>
		/// 메모리 내의 오른쪽 데이터 처리 길이
		/// </summary>
		private int RightFreeSpaceLength { get { return this.Capacity - this.ActualLength; } }

		/// <summary>
		/// popBack 된 만큼 앞쪽으로 당겨준다.
		/// </summary>
		private void MoveUp()
		{
			// Nothing to shift when the data already starts at index 0.
			if (this.mHead <= 0)
			{
				return;
			}

			if (this.Length > 0)
			{
				Buffer.BlockCopy(mInternalBuffer, this.mHead, mInternalBuffer, 0, this.Length);
			}
			this.mHead = 0;
		}

		/// <summary>
		/// 남은 공간에 새로운 Length 데이터가 담길 수 있는지 확인.
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		private bool CanWriteAfterMoveUp(int length)
		{
			// The free space counts the bytes before mHead that MoveUp would reclaim.
			return this.mHead + RightFreeSpaceLength >= length;
		}

		/// <summary>
		/// ReceiveStream 버퍼 컨테이너에 받아온 데이터를 밀어넣음.
		/// </summary>
		/// <param name="data">버퍼 데이터</param>
		/// <param name="offset">버퍼 데이터로 부터 실제 데이터의 오프셋 위치</param>
		/// <param name="size">실제 데이터의 길이</param>
		public void PushBack(byte[] data, int offset, int size)
		{
			// 단순하게 컨테이너에 PushBack 처리.
			if (RightFreeSpaceLength >= size)
			{
				// The write position is ActualLength (mHead + Length), which is past the unread
				// data.
				Buffer.BlockCopy(data, offset, mInternalBuffer, this.ActualLength, size);
			}
			else
			{
				// 단순 PushBack으로 해결할 수 없으므로, 추가적인 처리 진행.
				this.MoveUp();

				if (this.RightFreeSpaceLength < size)
				{
					// Grows to double the capacity plus size, enough for any single push. For
					// example, 4096 with a 5000-byte push becomes 13192.
					Array.Resize<byte>(ref this.mInternalBuffer, (this.mInternalBuffer.Length * 2) + size);
				}

				Buffer.BlockCopy(data, offset, mInternalBuffer, this.ActualLength, size);
			}

			this.Length += size;
		}

		/// <summary>
		/// ReceiveStream의 버퍼 컨테이너 데이터를 얻어옴.
		/// </summary>
		/// <param name="length">popFront하는 데이터의 길이 (최대 처리).</param>
		/// <returns>popFront한 데이터의 길이.</returns>
		public int PopFront(int length)
        {
			length = Math.Min(this.Length, length);

			// PopFront only moves the head forward without copying; the space is reclaimed later
			// by MoveUp.
			mHead += length;
			Length -= length;

			return length;
        }

		public int Clear()
        {
			// Capacity is always at least Length, so this pops everything that is stored.
			return this.PopFront(this.Capacity);
		}

		public void CopyTo(ref byte[] dst, int dstOffset, int count)
        {
			// count is not checked against Length, so the caller has to keep it within Length.
			System.Buffer.BlockCopy(mInternalBuffer, this.mHead, dst, dstOffset, count);
		}

		public byte[] Data
		{
			get
			{
				// This exposes the live buffer, which PushBack may replace after a resize. Index
				// it from Position.
				return mInternalBuffer;
			}
		}

		public int Position
        {
			get
            {
				return this.mHead;
			}
        }
    }
}
