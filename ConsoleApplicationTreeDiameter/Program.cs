using System;
using Unit4.CollectionsLib;
using Unit4.UtilsLib;

namespace ConsoleApplicationTreeDiameter
{
    class Program
    {
        static void Main(string[] args)
        {
            // Prints the widest level's node count, as computed by Diameter below, for the
            // generated tree.
            BinTreeNode<int> tree1 = BinTreeUtils.BuildRandomTree(3, 1, 30);
            Console.WriteLine(Diameter(tree1));
            Console.ReadLine();
        }

        public static BinTreeNode<int> Reconstruct(int[] preorder, int[] inorder)
        {
            // Both arrays are echoed on every recursive call, so the console shows each
            // subproblem.
            Print(preorder, inorder);
            if (preorder.Length == 0)
                return null;
            if (preorder.Length == 1)
                return new BinTreeNode<int>(preorder[0]);
            int length = 0;

            // The root is preorder[0], and its position in inorder equals the size of its left
            // subtree; for example, preorder {1,2,3} with inorder {2,1,3} gives length 1.
            while (preorder[0] != inorder[length])
                length++;

            int[] preorderLeft = new int[length];
            int[] inorderLeft = new int[length];
            for (int i = 0; i < length; i++)
            {
                // The left subtree's preorder follows the root, hence the offset of one.
                preorderLeft[i] = preorder[i+1];
                inorderLeft[i] = inorder[i];
            }
            int[] preorderRight = new int[inorder.Length-length-1];
            int[] inorderRight = new int[inorder.Length - length - 1];
            // The right part starts after the root's inorder slot; in the example both right
            // arrays become {3}.
            for (int i = length+1; i < inorder.Length; i++)
            {
                preorderRight[i-length-1] = preorder[i];
                inorderRight[i-length-1] = inorder[i];
            }

            return new BinTreeNode<int>(Reconstruct(preorderLeft,inorderLeft),preorder[0],Reconstruct(preorderRight,inorderRight));

        }

        public static void Print(int[] a, int[] b)
        {
            for (int i = 0; i < a.Length; i++)
                Console.Write(a[i] + " ");
            Console.WriteLine();
            for (int i = 0; i < b.Length; i++)
                Console.Write(b[i] + " ");
            Console.WriteLine();
            Console.WriteLine();
        }

        public static int Diameter(BinTreeNode<int> bt)
        {
            // Starting at 1 stands for the root's own level, since the loop only scans levels 1
            // through height.
            int maxNumOfNodes = 1;
            int height = Height(bt);
            for (int i = 1; i <= height; i++)
            {
                int currentNumOfNodes = NumNodesInLevel(bt, i);
                maxNumOfNodes = currentNumOfNodes > maxNumOfNodes ? currentNumOfNodes : maxNumOfNodes;
            }
            return maxNumOfNodes;
        }

        /// <summary>
        /// Counts nodes exactly level edges below tree by recursing into each existing child with
        /// level minus one; the tree must be non-null.
        /// </summary>
        public static int NumNodesInLevel(BinTreeNode<int> tree, int level)
        {
            int leftNodes = 0;
            int rightNodes = 0;
            if (level == 0) return 1;
            if (tree.GetLeft() != null)
                leftNodes = NumNodesInLevel(tree.GetLeft(), level-1);
            if (tree.GetRight() != null)
                rightNodes = NumNodesInLevel(tree.GetRight(), level-1);
            return leftNodes + rightNodes;
        }

        /// <summary>
        /// Returns edges on the longest downward path, so a single leaf gives 0; the tree must be
        /// non-null.
        /// </summary>
        public static int Height(BinTreeNode<int> tree)
        {
            int leftHeight = 0;
            int rightHeight = 0;
            if (tree.GetLeft() != null)
                leftHeight = 1 + Height(tree.GetLeft());
            if (tree.GetRight() != null)
                rightHeight = 1 + Height(tree.GetRight());
            return Math.Max(leftHeight, rightHeight);
        }
    }
}
