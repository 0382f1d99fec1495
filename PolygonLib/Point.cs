/*
 * A mutable 2D vertex: its coordinates are read and set in place, compared exactly by IsEquals,
 * and printed as "(x, y)".
 */
namespace PolygonLib
{
    /// <summary>
    /// A vertex of a polygon; its coordinates can be changed in place.
    /// </summary>
    public class Point
    {
        private double x;
        private double y;

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double GetX()
        {
            return x;
        }

        public double GetY()
        {
            return y;
        }

        public void SetX(double x)
        {
            this.x = x;
        }

        public void SetY(double y)
        {
            this.y = y;
        }

        public bool IsEquals(Point p)
        {
            // The doubles are compared exactly, so equal points reached by different arithmetic,
            // such as after a rotation, can compare unequal. A null p throws
            // NullReferenceException.
            return x == p.x && y == p.y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
