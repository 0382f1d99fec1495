/*
 * xUnit tests of TurtleLib's Turtle position and heading. Each turtle gets a zero delay so that
 * its moves return at once. One test runs the TestTurtleLib program by reflection and expects it
 * to print nothing.
 */
using System;
using TurtleLib;
using Xunit;

namespace Tests
{
    public class TurtleTests
    {
        private static Turtle NewTurtle()
        {
            Turtle t = new Turtle();
            t.SetDelay(0);
            return t;
        }

        [Fact]
        public void TestTurtleLibRunsEveryStepOnEnter()
        {
            string printed = ConsoleRun.Main(Type.GetType("TestTurtleLib.Program, TestTurtleLib"), "\n\n\n\n");
            Assert.Equal("", printed);
        }

        [Fact]
        public void MoveToThenHomeKeepsTheHeading()
        {
            Turtle t = NewTurtle();
            t.MoveTo(30, 40);
            Assert.Equal(30, t.GetX(), 9);
            Assert.Equal(40, t.GetY(), 9);
            // 36.87 is atan(30 / 40): headings are measured clockwise from the positive y axis,
            // and MoveTo turns toward the target.
            Assert.Equal(36.8698976, t.GetHeading(), 6);

            // MoveHome goes back to the origin without turning.
            t.MoveHome();
            Assert.Equal(0, t.GetX(), 9);
            Assert.Equal(0, t.GetY(), 9);
            Assert.Equal(36.8698976, t.GetHeading(), 6);
        }

        [Fact]
        public void HeadingStaysWithinHalfTurns()
        {
            Turtle t = NewTurtle();
            // A right turn of 270 from 0 is reported as -90. A left turn of 90 then reaches -180,
            // which is reported as 180, so the range includes 180 but not -180.
            t.TurnRight(270);
            Assert.Equal(-90, t.GetHeading(), 9);
            t.TurnLeft(90);
            Assert.Equal(180, t.GetHeading(), 9);
            t.SetHeading(-30);
            Assert.Equal(-30, t.GetHeading(), 9);
            t.TurnLeft(360);
            Assert.Equal(-30, t.GetHeading(), 9);
        }

        [Fact]
        public void MoveToEachQuadrantAndAxis()
        {
            Turtle t = NewTurtle();
            // From (10, 10) to (20, 0) the step is (10, -10), which gives a heading of 135. A step
            // straight along x gives 90 or -90.
            double[,] cases = {
                // target x, y and the heading toward it from the previous place
                { 10, 10, 45 }, { 20, 0, 135 }, { 10, -10, -135 }, { 0, 0, -45 },
                { 10, 0, 90 }, { 0, 0, -90 } };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                t.MoveTo(cases[i, 0], cases[i, 1]);
                Assert.Equal(cases[i, 0], t.GetX(), 9);
                Assert.Equal(cases[i, 1], t.GetY(), 9);
                Assert.Equal(cases[i, 2], t.GetHeading(), 9);
            }
        }
    }
}
