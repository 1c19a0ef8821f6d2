namespace BackEnd.Chat
{
	public class GlobalBlockedUserList
	{
		/// <summary>
		/// This trie is separate from the chat filter's, so blocked names never mask chat text.
		/// </summary>
		static private Trie mTrie = new Trie();

		/// <summary>
		/// 사용자 닉네임을 차단 리스트에 등록합니다.
		/// </summary>
		/// <param name="nickName">사용자 닉네임</param>
		static public void AddUser(string nickName)
        {
			mTrie.Insert(nickName);
        }

		/// <summary>
		/// 사용자 닉네임을 차단 리스트에서 제거합니다.
		/// </summary>
		/// <param name="nickName">사용자 닉네임</param>
		/// <returns> 차단 리스트에 등록되어있으며, 삭제에 성공하면 true, 등록되어 있지 않았거나 삭제에 실패하면 false.</returns>
		static public bool RemoveUser(string nickName)
        {
			return mTrie.Delete(nickName);
        }

		/// <summary>
		/// 사용자 닉네임이 차단 리스트에 등록되어 있는지 검색합니다.
		/// </summary>
		/// <param name="nickName">사용자 닉네임</param>
		/// <returns> 등록되어 있으면 true, 아니면 false.</returns>
		static public bool IsExists(string nickName)
        {
			// The whole nickname has to be a blocked name: one that only starts with a blocked name
			// is not blocked.
			TrieNode node = mTrie.Prefix(nickName.ToUpper());
			return !node.IsRoot() && node.IsLeaf && node.Depth == nickName.Length;
        }

	}
}
