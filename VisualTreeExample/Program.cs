using System;
using Unit4.CollectionsLib;
using VisualTree;

namespace VisualTreeExample
{
    /// <summary>
    /// Opens the tree editor on a small tree and, when it closes, prints the edited tree in order.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            BinNode<int> tree = new BinNode<int>(new BinNode<int>(2), 1, new BinNode<int>(3));
            VisualBinTree<int>.DrawTree(tree);
            Console.WriteLine(new MyTreeNode<int>(VisualBinTree<int>.GetTree()));
        }
    }
}
