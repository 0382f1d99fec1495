// Stand-in for the outside library Unit4.CollectionsLib, which no package registry serves.
// Written from this project's callers: only the members they call.
using System.Text;

namespace Unit4.CollectionsLib
{
    public class Node<T>
    {
        private T info;
        private Node<T> next;

        public Node(T info, Node<T> next)
        {
            this.info = info;
            this.next = next;
        }

        public T GetInfo() { return info; }
        public Node<T> GetNext() { return next; }
        internal void SetNext(Node<T> next) { this.next = next; }
    }

    public class List<T>
    {
        private Node<T> first;

        public Node<T> GetFirst() { return first; }

        /// <summary>
        /// Puts x right after pos, or first when pos is null, and returns the new node.
        /// </summary>
        public Node<T> Insert(Node<T> pos, T x)
        {
            Node<T> node;
            if (pos == null)
            {
                node = new Node<T>(x, first);
                first = node;
            }
            else
            {
                node = new Node<T>(x, pos.GetNext());
                pos.SetNext(node);
            }
            return node;
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder("[");
            for (Node<T> p = first; p != null; p = p.GetNext())
            {
                s.Append(p.GetInfo());
                if (p.GetNext() != null) s.Append(", ");
            }
            return s.Append("]").ToString();
        }
    }

    public class Queue<T>
    {
        private Node<T> head;
        private Node<T> tail;

        public void Insert(T x)
        {
            Node<T> node = new Node<T>(x, null);
            if (tail == null) head = node;
            else tail.SetNext(node);
            tail = node;
        }

        /// <summary>
        /// Removes and returns the oldest item.
        /// </summary>
        public T Remove()
        {
            T x = head.GetInfo();
            head = head.GetNext();
            if (head == null) tail = null;
            return x;
        }

        public bool IsEmpty() { return head == null; }
    }

    public class BinNode<T>
    {
        private BinNode<T> left;
        private T value;
        private BinNode<T> right;

        public BinNode(T value) : this(null, value, null) { }

        public BinNode(BinNode<T> left, T value, BinNode<T> right)
        {
            this.left = left;
            this.value = value;
            this.right = right;
        }

        public T GetValue() { return value; }
        public void SetValue(T value) { this.value = value; }
        public BinNode<T> GetLeft() { return left; }
        public BinNode<T> GetRight() { return right; }
        public void SetLeft(BinNode<T> left) { this.left = left; }
        public void SetRight(BinNode<T> right) { this.right = right; }
    }

    public class BinTreeNode<T>
    {
        private BinTreeNode<T> left;
        private T info;
        private BinTreeNode<T> right;

        public BinTreeNode(T info) : this(null, info, null) { }

        public BinTreeNode(BinTreeNode<T> left, T info, BinTreeNode<T> right)
        {
            this.left = left;
            this.info = info;
            this.right = right;
        }

        public BinTreeNode<T> GetLeft() { return left; }
        public BinTreeNode<T> GetRight() { return right; }
    }
}
