/*
 * xUnit tests of Polygon and Wheel. They build polygons vertex by vertex or as regular polygons,
 * move, scale and rotate them, and check every vertex against flat x,y arrays through
 * AssertPoints. One test runs the TestPoly console program by reflection through ConsoleRun and
 * checks parts of what it prints.
 */
using System;
using System.Reflection;
using PolygonLib;
using Unit4.CollectionsLib;
using WheelLib;
using Xunit;

namespace Tests
{
    public class PolygonTests
    {
        /// <summary>
        /// A 100 by 100 square listed clockwise from (0, 100), with its centre at (50, 50).
        /// </summary>
        private static Polygon Square()
        {
            Polygon p = new Polygon();
            p.AddPoint(new Point(0, 100));
            p.AddPoint(new Point(100, 100));
            p.AddPoint(new Point(100, 0));
            p.AddPoint(new Point(0, 0));
            return p;
        }

        /// <summary>
        /// Walks the vertex list in order, using two array entries per vertex and comparing to 9
        /// decimal places. The last assert fails when the polygon has fewer vertices than the
        /// array.
        /// </summary>
        private static void AssertPoints(double[] expected, Polygon p)
        {
            int i = 0;
            for (Node<Point> n = p.GetAllPoints().GetFirst(); n != null; n = n.GetNext(), i += 2)
            {
                Assert.Equal(expected[i], n.GetInfo().GetX(), 9);
                Assert.Equal(expected[i + 1], n.GetInfo().GetY(), 9);
            }
            Assert.Equal(expected.Length, i);
        }

        [Fact]
        public void TestPolyPrintsThePolygonsAndTransformsOnEnter()
        {
            Type program = Type.GetType("PolygonLibTest.TestPoly, TestPoly");
            // Four newlines feed the program's console reads; the output is checked only by its
            // prefix and by substrings.
            string printed = ConsoleRun.Main(program, "\n\n\n\n");
            Assert.StartsWith("Vertices of Polygon:[(200, -50), (150, 36.6", printed);
            Assert.Contains("Point (0, 100) Exists in Polygon Vertices of Polygon:[(0, 100), (100, 100), (100, 0), (0, 0)]", printed);
            Assert.Contains("All Points in list: [(0, 100), (100, 100), (100, 0), (0, 0)]", printed);
        }

        [Fact]
        public void RegularPolygonStartsAtAngleZero()
        {
            // Four vertices at radius 5 around (10, 20). The first is at angle 0, (15, 20), and
            // each next one is a quarter turn anticlockwise: (10, 25), (5, 20), (10, 15).
            Polygon p = new Polygon(4, new Point(10, 20), 5);
            AssertPoints(new double[] { 15, 20, 10, 25, 5, 20, 10, 15 }, p);
            Assert.Equal(10, p.Center().GetX(), 9);
            Assert.Equal(20, p.Center().GetY(), 9);
        }

        [Fact]
        public void AddPointAppendsAndExistsComparesCoordinates()
        {
            Polygon p = Square();
            Assert.True(p.Exists(new Point(100, 0)));
            Assert.False(p.Exists(new Point(0, 50)));
            Assert.False(new Polygon().Exists(new Point(0, 0)));
            Assert.Equal("Vertices of Polygon:[(0, 100), (100, 100), (100, 0), (0, 0)]", p.ToString());
        }

        [Fact]
        public void MoveScaleAndRotateAboutCentreOrPoint()
        {
            Polygon p = Square();
            p.Move(100, 200);
            AssertPoints(new double[] { 100, 300, 200, 300, 200, 200, 100, 200 }, p);
            // Halving about the centre (150, 250) moves (100, 300) halfway in, to (125, 275).
            p.Scale(0.5, 0.5);
            AssertPoints(new double[] { 125, 275, 175, 275, 175, 225, 125, 225 }, p);
            // Scaling about (125, 225) by 2 in x only: an x of 175 becomes 125 + 2·50 = 225, and
            // every y stays.
            p.Scale(new Point(125, 225), 2, 1);
            AssertPoints(new double[] { 125, 275, 225, 275, 225, 225, 125, 225 }, p);
            // A quarter turn anticlockwise about the centre (175, 250) takes (125, 275), offset
            // (-50, 25), to offset (-25, -50), which is (150, 200). The vertex order is kept.
            p.Rotate(90);
            AssertPoints(new double[] { 150, 200, 150, 300, 200, 300, 200, 200 }, p);
            p.Rotate(new Point(0, 0), 180);
            AssertPoints(new double[] { -150, -200, -150, -300, -200, -300, -200, -200 }, p);
        }

        [Fact]
        public void WheelTurnsAboutItsMovedCentre()
        {
            Wheel w = new Wheel(12, 100);
            w.Move(200, 0);
            w.Rotate(15);
            // Reads the private body field by reflection, so renaming that field breaks this test.
            Polygon body = (Polygon)typeof(Wheel).GetField("body", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
            Assert.Equal(200, body.Center().GetX(), 9);
            Assert.Equal(0, body.Center().GetY(), 9);
        }
    }
}
