// Stand-in for the outside library Unit4.UtilsLib, which no package registry serves.
// Written from this project's callers: only the members they call.
using System;
using Unit4.CollectionsLib;

namespace Unit4.UtilsLib
{
    public static class BinTreeUtils
    {
        private static Random rnd = new Random();

        /// <summary>
        /// A random binary tree of at most levels levels, each value between min and max
        /// (both included); each child is present or not at random.
        /// </summary>
        public static BinTreeNode<int> BuildRandomTree(int levels, int min, int max)
        {
            if (levels <= 0)
                return null;
            BinTreeNode<int> left = rnd.Next(2) == 0 ? null : BuildRandomTree(levels - 1, min, max);
            BinTreeNode<int> right = rnd.Next(2) == 0 ? null : BuildRandomTree(levels - 1, min, max);
            return new BinTreeNode<int>(left, rnd.Next(min, max + 1), right);
        }
    }
}
