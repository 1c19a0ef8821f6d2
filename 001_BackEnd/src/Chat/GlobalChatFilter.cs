namespace BackEnd.Chat
{
    /// <summary>
    /// 채팅 필터 리스트를 정적으로 관리하는 클래스 입니다.
    /// 정적이기 때문에 모든 채널 참가자에게 적용됩니다.
    /// </summary>
    public class GlobalChatFilter
	{
		/// <summary>
		/// One trie is shared by every caller in the process, so added words apply to all channels
		/// until Clear.
		/// </summary>
		static private Trie mTrie = new Trie();

		/// <summary>
		/// 채팅 필터 리스트 비어있는지 확인합니다.
		/// </summary>
		static public bool IsEmpty
		{
			// Returns true both before any word is added and right after Clear.
			get
			{
				return mTrie.IsEmpty();
			}
		}

		/// <summary>
		/// 채팅 필터 리스트를 제거합니다.
		/// </summary>
		static public void Clear()
		{
			mTrie.Clear();
		}

		/// <summary>
		/// 제한된 단어를 등록합니다.
		/// </summary>
		/// <param name="word">제한할 단어 입니다.</param>
		static public void AddChatFilter(string word)
        {
			mTrie.Insert(word);
        }

		/// <summary>
		/// 제한된 단어를 제한된 문자로 대체합니다.
		/// </summary>
		/// <param name="message">채팅 문자</param>
		/// <returns> 필터링한 문자열을 리턴합니다.</returns>
		static public string Filtering(string message)
        {
			// Masks only the leading stored prefix of each space-separated word; words are not
			// searched for matches in the middle.
			return mTrie.Filtering(message);
        }

		/// <summary>
		/// 제한된 단어를 replacementChar로 치환합니다.
		/// </summary>
		/// <param name="replacementChar"></param>
		static public void SetChatFilterReplacementChar(char replacementChar)
        {
			mTrie.SetReplacementChar(replacementChar);
        }
    }
}
