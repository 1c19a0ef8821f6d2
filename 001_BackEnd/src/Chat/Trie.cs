namespace BackEnd.Chat
{

	/// <summary>
	/// 트라이(Trie) 자료구조 클래스입니다.
	/// 자세한 자료구조 정보는 아래의 링크 페이지를 참고하세요.
	/// https://en.wikipedia.org/wiki/Trie
	/// </summary>
	internal class Trie 
	{
		#region Properties

		/// <summary>
		/// The root stands for the empty prefix, has depth 0 and its character is never matched.
		/// </summary>
		private TrieNode Root { get; set; }

		private char replacementChar = '*';

		#endregion

		#region Interface

		internal Trie()
		{
			Root = new TrieNode(' ', 0, null);
			// IsLeaf on the root means "no word stored"; IsEmpty reads it, and Insert clears it on
			// the first word.
			Root.IsLeaf = true;
		}

		internal void SetReplacementChar(char rChar)
		{
			replacementChar = rChar;
		}

		/// <summary>
		/// Prefix는 루트 노드에서 문자열 key에 대해서, 적합한 가장 긴 노드를 찾는 함수입니다.
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		internal TrieNode Prefix(string x) 
		{
			// Walks as far as the input matches and returns the deepest node reached, or the root
			// if even the first character has no child.
			TrieNode node = this.Root;

			TrieNode temp;
			foreach(char alphabet in x)
			{
				temp = node.GetChildNode(alphabet);

				if (temp == null) 
				{
					break;
				}
				else
				{
					node = temp;
				}
			}

			return node;
		}

		/// <summary>
		/// 문자열 X를 Trie에 추가하는 함수입니다.
		/// </summary>
		/// <param name="x"></param>
		internal void Insert(string x) 
		{
			// Words are stored upper-cased, so matching ignores case for characters that ToUpper
			// maps.
			string str = x.ToUpper();
			TrieNode node = this.Prefix(str);

			if (node.IsRoot())
			{
				node.IsLeaf = false;
			}

			// Prefix already matched str up to node.Depth, so new nodes are only created for the
			// remaining characters.
			for (int i = node.Depth; i < str.Length; i++)
			{
				TrieNode newNode = new TrieNode(str[i], node.Depth + 1, node);
				node.Children.Add(newNode);
				node = newNode;
			}

			if (node.IsLeaf == false)
			{
				node.IsLeaf = true;
			}
		}

		/// <summary>
		/// Trie 에 저장된 문자열 key를 제거합니다.
		/// </summary>
		/// <param name="x"></param>
		internal bool Delete(string x)
		{
			string str = x.ToUpper();
			TrieNode node = this.Prefix(str);

			// The depth is compared with x.Length rather than str.Length; the two differ only
			// where ToUpper changes a string's length.
			if ((node.Depth == x.Length) && node.IsLeaf)
			{
				TrieNode endNode = node;
				TrieNode parentNode = node.Parent;
				node.IsLeaf = false;

				// Prunes upward only while a node has no children and ends no other stored word, so
				// a stored word that is a prefix of this one keeps its nodes. DeleteChildNode marks
				// a childless node as a leaf, which is only meant for the root (empty trie).
				while(!endNode.IsRoot() && endNode.Children.Count == 0 && !endNode.IsLeaf)
				{
					bool wasLeaf = parentNode.IsLeaf;
					parentNode.DeleteChildNode(str[parentNode.Depth]);
					if (!parentNode.IsRoot())
						parentNode.IsLeaf = wasLeaf;
					endNode = parentNode;
					parentNode = parentNode.Parent;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// 문장안에서 일치되는 문자열을 찾아서 문장에 존재하는 단어를 변환합니다.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		internal string Filtering(string message)
		{
			// dest keeps the original casing for output, and result holds the upper-cased words
			// used for matching; both split on single spaces, so their indexes line up.
			string[] dest = string.Copy(message).Split(' ');
			string[] result = string.Copy(message.ToUpper()).Split(' ');

			for (int i = 0; i < dest.Length; i++)
			{
				TrieNode node = this.Prefix(result[i]);

				// Only the deepest matched prefix counts, and only if it ends a stored word. With
				// "AB" stored, "abc" becomes "**c", but with "ABC" stored, "ab" is left unchanged.
				if (!node.IsRoot() && node.IsLeaf)
				{
					string replacement = new string(replacementChar, node.Depth);
					dest[i] = replacement + dest[i].Substring(node.Depth);
				}
			}

			return string.Join(" ", dest);
		}

		/// <summary>
		/// 문장안에서 해당 단어가 탐색됬는지 확인합니다.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		internal bool IsFiltered(string message)
		{
			// The whole input is matched as a single word, so any input that starts with a stored
			// word returns true, for example "bobby" when "BOB" is stored.
			TrieNode node = this.Prefix(message.ToUpper());
			if (!node.IsRoot() && node.IsLeaf)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		internal void Clear()
		{
			Root.DeleteChildrenAll();
			Root.IsLeaf = true;
		}

		internal bool IsEmpty()
		{
			return Root.IsLeaf;
		}

		#endregion
	}
}
