/*
 * A node of a character trie. Each node stores one character, its depth (the root has depth 0), a
 * parent link and an unordered list of children found by linear search. A leaf flag can be set
 * when children are removed, and a cleared node is always marked as a leaf.
 */
using System.Collections.Generic;

namespace BackEnd.Chat
{
    class TrieNode
    {
        internal List<TrieNode> Children;
        internal char Value { get; set; }
        internal int Depth { get; set; }
        internal TrieNode Parent { get; set; }
        internal bool IsLeaf { get; set; }

        public TrieNode(char Value, int Depth, TrieNode Parent)
        {
            this.Value = Value;
            Children = new List<TrieNode>();
            this.Depth = Depth;
            this.Parent = Parent;
            IsLeaf = false;
        }
        internal bool IsRoot()
        {
            return Depth == 0;
        }
        /// <summary>
        /// Linear scan that returns the first child holding the character, or null; the cost grows
        /// with the number of children.
        /// </summary>
        internal TrieNode GetChildNode(char value)
        {
            foreach (TrieNode child in Children)
            {
                if (child.Value == value)
                {
                    return child;
                }
            }
            return null;
        }
        internal void DeleteChildNode(char value)
        {
            TrieNode cNode = this.GetChildNode(value);
            if (cNode != null)
            {
                this.Children.Remove(cNode);
            }
            // The compound OR can only set IsLeaf, never clear it, so it turns true once the last
            // child is gone.
            IsLeaf |= (Children.Count == 0);
        }
        internal void DeleteChildrenAll()
        {
            Children.Clear();
            IsLeaf = true;
        }
    }
}
