/*
 * Wraps a base turtle and copies every turn and move into its own x, y and theta, so position and
 * heading can be read back. Only TurnLeft and MoveForward update that state; the other moves call
 * them. MoveTo and MoveHome turn a target point into a heading and a distance.
 */
using Games.TurtleLib;
using System;

namespace TurtleLib
{
    public class Turtle : Games.TurtleLib.Turtle
    {
        // The wrapper's own copy of the place and heading, which the base does not expose: y with
        // its sign flipped, theta in radians clockwise from up.
        private double x, y, theta;

        public Turtle()
        {
            this.x = 0;
            this.y = 0;
            this.theta = 0;
        }

        public void TurnLeft(double degrees)
        {
            double angle;

            const double TWO_PI = 2.0 * Math.PI;
            angle = (TWO_PI * degrees) / 360.0;
            // Left lowers theta because theta runs clockwise. The loops keep it in [0, 2π), so
            // TurnLeft(90) from 0 gives 3π/2.
            theta -= angle;

            while (theta < 0.0) theta += TWO_PI;
            while (theta >= TWO_PI) theta -= TWO_PI;

            base.TurnLeft(degrees);
        }

        public void TurnRight(double degrees)
        {
            TurnLeft(-degrees);
        }

        public void MoveForward(double steps)
        {
            double dx = Math.Sin(theta);
            double dy = Math.Cos(theta);

            x += (steps * dx);
            // Heading up (theta 0) lowers the stored y, which is why GetY negates it.
            y -= (steps * dy);

            base.MoveForward(steps);
        }

        public void MoveBackward(double steps)
        {
            MoveForward(-steps);
        }

        public double GetX()
        {
            return x;
        }

        public double GetY()
        {
            return -y;
        }

        public double GetHeading()
        {
            double heading = ((180 * theta) / Math.PI);
            // Maps to [-180, 180]. For example, theta 3π/2 gives 270, then -90.
            if (heading > 180) heading -= 360;
            else if (heading < -180) heading += 360;
            return heading;
        }

        public void SetHeading(double degree)
        {
            TurnRight(degree - GetHeading());
        }

        private static double GetHeading(double dx, double dy)
        {
            if (dy == 0)
            {
                if (dx > 0) return 90;
                else if (dx < 0) return -90;
                else return 0;
            }
            else
            {
                // Atan alone covers only (-90°, 90°), so π is added below when dy is negative. For
                // dx = dy = -1 this gives 45° + 180° = 225°.
                double rad = Math.Atan(dx / dy);
                if (dy < 0) rad += Math.PI;
                return (rad * 180 / Math.PI);
            }
        }

        public void MoveTo(double targetX, double targetY)
        {
            double dx = targetX - x;
            // Adding y equals targetY - GetY(), since y is stored negated.
            double dy = targetY + y;
            double heading = GetHeading(dx, dy);
            SetHeading(heading);
            MoveForward(Math.Sqrt((dx * dx) + (dy * dy)));
        }

        public void MoveHome()
        {
            // Saves the heading so it can be restored after the trip to the origin.
            double heading = GetHeading();
            TailUp();
            MoveTo(0, 0);
            SetHeading(heading);
        }
    }
}
