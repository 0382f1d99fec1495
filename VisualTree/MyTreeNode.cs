/*
 * Converts between the library's BinNode<T> trees and a plain node class that XML serialization
 * can handle, through public Info, Left and Right properties. The BinNode constructor copies a
 * tree into this class recursively, and CopyTree copies it back the same way, so a round trip
 * yields a separate tree of the same shape. ToString renders the tree in order: left subtree,
 * value, then right subtree.
 */
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;
using Unit4.CollectionsLib;

namespace VisualTree
{
    [XmlRootAttribute("MyTreeNode")]
    public class MyTreeNode<T>
    {
        T info;
        MyTreeNode<T> left;
        MyTreeNode<T> right;

        [XmlElementAttribute("Info")]
        public T Info
        {
            get { return info; }
            set { info = value; }
        }
        
        [XmlElementAttribute("Left")]
        public MyTreeNode<T> Left
        {
            get { return left; }
            set { left = value; }
        }

        [XmlElementAttribute("Right")]
        public MyTreeNode<T> Right
        {
            get { return right; }
            set { right = value; }
        }


        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; it leaves info at default(T) and
        /// both children null.
        /// </summary>
        public MyTreeNode() { }

        /// <summary>
        /// Copies the whole BinNode subtree depth-first into new MyTreeNode objects; a null
        /// argument still yields one node holding default(T), never a null result.
        /// </summary>
        public MyTreeNode(BinNode<T> tree)
        {
            if(tree != null)
            {
                info = tree.GetValue();
                if(tree.GetLeft() !=null ) left = new MyTreeNode<T>(tree.GetLeft());
                else left = null;

                if(tree.GetRight() !=null ) right = new MyTreeNode<T>(tree.GetRight());
                else right = null;
            }
            else
            {
                info = default(T);
                left = null;
                right = null;
            }
        }

        /// <summary>
        /// Rebuilds a BinNode tree bottom-up, so both children exist before their parent is
        /// constructed; null input returns null.
        /// </summary>
        public static BinNode<T> CopyTree(MyTreeNode<T> tree)
        {
            BinNode<T> result = null;
            if(tree != null) result = new BinNode<T>(CopyTree(tree.left), tree.info, CopyTree(tree.right));

            return result;
        }

        public MyTreeNode(T info)
            : this(null, info, null)
        {
        }
        public MyTreeNode(MyTreeNode<T> left, T info, MyTreeNode<T> right)
        {
            this.info = info;
            this.left = left;
            this.right = right;
        }
        public override string ToString() { return ToString(this); }
        /// <summary>
        /// Empty subtrees print as a single space, so a lone node 5 gives "  5  ", with two spaces
        /// on each side.
        /// </summary>
        private string ToString(MyTreeNode<T> node)
        {
            if (node == null)
                return " ";
            // # non empty tree "left root right"
            else
                return  ToString(node.left) + " "
                          + node.info + " "
                          + ToString(node.right);
        }
    }
}
