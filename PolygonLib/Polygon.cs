/*
 * Keeps a polygon's vertices in a linked list of points and shows them with a hidden, zero-delay
 * turtle. A constructor either starts empty or places n vertices evenly on a circle. AddPoint,
 * Move, Scale and Rotate change the vertices, then clear the turtle and redraw through Draw. The
 * vertex count field has to match the number of list nodes, because Center, Scale and Rotate loop
 * by that count rather than to the end of the list.
 */
using System;
using TurtleLib;
using Unit4.CollectionsLib;

namespace PolygonLib
{
    public class Polygon
    {
        private Turtle turtle;
        /// <summary>
        /// Kept equal to the node count in verts: the constructors set it and AddPoint increments
        /// it.
        /// </summary>
        private int nVerts;
        private List<Point> verts;

        public Polygon()
        {
            nVerts = 0;
            verts = new List<Point>();

            turtle = new Turtle();
            turtle.SetVisible(false);
            turtle.SetDelay(0);
            turtle.TailDown();
        }

        //Constructor for a polygon
        //with n vertices. Centered at c and radius rad.
        public Polygon(int nVerts, Point center, double rad)
        {
            verts = new List<Point>();
            Node<Point> next = verts.GetFirst();
            this.nVerts = nVerts;

            double x, y;
            // For 4 vertices at center (0,0) with radius 1, step is π/2, giving (1,0), (0,1),
            // (-1,0) and (0,-1) in that order.
            double step = 2.0 * Math.PI / nVerts;
            for (int i = 0; i < nVerts; i++)
            {
                //calculate vertex coordinates
                x = center.GetX() + rad * Math.Cos(step * i);
                y = center.GetY() + rad * Math.Sin(step * i);

                Point p = new Point(x, y);
                // Insert returns the new node, so feeding it back as next appends each vertex
                // after the previous one and keeps the angle order.
                next = verts.Insert(next, p);
            }

            turtle = new Turtle();
            turtle.SetVisible(false);
            turtle.SetDelay(0);
            turtle.TailDown();

            Draw();
        }

        public void AddPoint(Point p)
        {
            // The loop leaves next on the last node, or null for an empty list, so the point is
            // inserted at the end or becomes the only one.
            Node<Point> next = null;
            for (Node<Point> t = verts.GetFirst(); t != null; t = t.GetNext())
            {
                next = t;
            }
            verts.Insert(next, p);
            nVerts++;

            // Without Clear, the old outline would stay on screen under the new one.
            turtle.Clear();
            Draw();
        }

        public List<Point> GetAllPoints()
        {
            // This is the live list, so changing these points moves the polygon without redrawing
            // it.
            return verts;
        }

        public bool Exists(Point p)
        {
            for (Node<Point> t = verts.GetFirst(); t != null; t = t.GetNext())
            {
                Point current = t.GetInfo();
                if (current.IsEquals(p))
                    return true;
            }
            return false;
        }

        public void Move(double dx, double dy)
        {
            Node<Point> current = verts.GetFirst();
            turtle.Clear();

            for (; current != null; current = current.GetNext())
            {
                Point p = current.GetInfo();
                // The Point objects are changed in place, not replaced.
                p.SetX(p.GetX() + dx);
                p.SetY(p.GetY() + dy);
            }

            Draw();
        }


        public override string ToString()
        {
            return "Vertices of Polygon:" + verts.ToString();
        }

        //Draws a polygon.
        private void Draw()
        {
            double x, y;
            Node<Point> next;

            // An empty polygon draws nothing and avoids reading a null first node.
            if (nVerts == 0)
                return;

            next = verts.GetFirst();
            // Lifting the tail lets the turtle reach the first vertex without drawing a stray
            // line.
            turtle.TailUp();

            //put turtle at first vertex
            x = next.GetInfo().GetX();
            y = next.GetInfo().GetY();
            turtle.MoveTo(x, y);

            turtle.TailDown();
            next = next.GetNext();

            //for remaining vertices, draw lines 
            while (next != null)
            {
                x = next.GetInfo().GetX();
                y = next.GetInfo().GetY();
                turtle.MoveTo(x, y);
                next = next.GetNext();

            }
            //complete polygon
            next = verts.GetFirst();
            x = next.GetInfo().GetX();
            y = next.GetInfo().GetY();
            turtle.MoveTo(x, y);
        }

        public Point Center()
        {
            double x = 0.0;
            double y = 0.0;
            double count = nVerts;
            Node<Point> currentP = verts.GetFirst();
            // The center is the average of the vertices, for example (0,0), (2,0) and (1,3) give
            // (1,1).
            for (int i = 0; i < nVerts; i++)
            {
                x = x + currentP.GetInfo().GetX();
                y = y + currentP.GetInfo().GetY();
                currentP = currentP.GetNext();
            }
            return new Point(x / count, y / count);
        }

        public void Scale(Point c, double sX, double sY)
        {
            double tempX, tempY;
            Node<Point> current = verts.GetFirst();
            for (int i = 0; i < nVerts; i++)
            {
                // Each offset from c is stretched: with c at (0,0) and sX 2, x 1 becomes 2.
                tempX = (current.GetInfo().GetX() - c.GetX()) * sX + c.GetX();
                tempY = (current.GetInfo().GetY() - c.GetY()) * sY + c.GetY();

                current.GetInfo().SetX(tempX);
                current.GetInfo().SetY(tempY);

                current = current.GetNext();
            }
            turtle.Clear();
            Draw();
        }

        public void Scale(double sX, double sY)
        {
            Scale(Center(), sX, sY);
        }

        public void Rotate(Point c, double angle)
        {
            // The angle is in degrees, so 90 becomes π/2, and (1,0) about (0,0) goes to about
            // (0,1).
            angle = angle * Math.PI / 180.0;
            double cosA = Math.Cos(angle);
            double sinA = Math.Sin(angle);
            double tempX, tempY;
            Node<Point> current = verts.GetFirst();

            for (int i = 0; i < nVerts; i++)
            {
                tempX = current.GetInfo().GetX() - c.GetX();
                tempY = current.GetInfo().GetY() - c.GetY();

                // Both results use the offsets saved in tempX and tempY, so setting X first does
                // not change the Y calculation.
                current.GetInfo().SetX(tempX * cosA - tempY * sinA + c.GetX());
                current.GetInfo().SetY(tempX * sinA + tempY * cosA + c.GetY());
                current = current.GetNext();
            }

            turtle.Clear();
            Draw();
        }

        public void Rotate(double angle)
        {
            // Rotates about the vertex average rather than about the origin.
            Rotate(Center(), angle);
        }
    }
}
