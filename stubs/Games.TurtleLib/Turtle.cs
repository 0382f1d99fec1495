// Stand-in for the outside library Games.TurtleLib, which no package registry serves: a small
// turtle-graphics window in Windows Forms with only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace Games.TurtleLib
{
    /// <summary>
    /// A new turtle stands at the origin facing up with its tail down. All turtles draw in one
    /// shared window, opened by the first turtle on its own thread, with the origin at its centre
    /// and y growing upward. Closing the window ends the program.
    /// </summary>
    public class Turtle
    {
        private static readonly object sync = new object();
        private static readonly List<Turtle> turtles = new List<Turtle>();
        private static bool changed;

        private readonly List<PointF[]> lines = new List<PointF[]>();
        private double x, y;
        private double heading; // degrees anticlockwise from up
        private bool tailDown = true;
        private bool visible = true;
        private int delay = 10;

        public Turtle()
        {
            lock (sync)
            {
                if (turtles.Count == 0)
                    new Thread(delegate() { Application.Run(new Canvas()); }).Start();
                turtles.Add(this);
                changed = true;
            }
        }

        public void TurnLeft(double degrees)
        {
            lock (sync)
            {
                heading += degrees;
                changed = true;
            }
            Pause();
        }

        /// <summary>
        /// Moves along the heading (backward for negative steps), leaving a line while the tail is
        /// down.
        /// </summary>
        public void MoveForward(double steps)
        {
            lock (sync)
            {
                PointF from = At(heading, 0);
                PointF to = At(heading, steps);
                if (tailDown)
                    lines.Add(new PointF[] { from, to });
                x = to.X;
                y = to.Y;
                changed = true;
            }
            Pause();
        }

        public void TailUp() { tailDown = false; }

        public void TailDown() { tailDown = true; }

        /// <summary>
        /// The pause in milliseconds after each move or turn; 0 for none.
        /// </summary>
        public void SetDelay(int delay) { this.delay = delay; }

        public void SetVisible(bool visible)
        {
            lock (sync)
            {
                this.visible = visible;
                changed = true;
            }
        }

        /// <summary>
        /// Wipes this turtle's lines only; its place, heading and tail stay.
        /// </summary>
        public void Clear()
        {
            lock (sync)
            {
                lines.Clear();
                changed = true;
            }
        }

        private void Pause()
        {
            if (delay > 0)
                Thread.Sleep(delay);
        }

        private PointF At(double degrees, double distance)
        {
            double rad = degrees * Math.PI / 180.0;
            return new PointF((float)(x - distance * Math.Sin(rad)), (float)(y + distance * Math.Cos(rad)));
        }

        private class Canvas : Form
        {
            public Canvas()
            {
                Text = "Turtle";
                ClientSize = new Size(700, 700);
                BackColor = Color.White;
                DoubleBuffered = true;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 30;
                timer.Tick += delegate
                {
                    lock (sync)
                    {
                        if (!changed) return;
                        changed = false;
                    }
                    Invalidate();
                };
                timer.Start();
                FormClosed += delegate { Environment.Exit(0); };
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TranslateTransform(ClientSize.Width / 2f, ClientSize.Height / 2f);
                g.ScaleTransform(1, -1);
                lock (sync)
                {
                    foreach (Turtle t in turtles)
                    {
                        foreach (PointF[] line in t.lines)
                            g.DrawLine(Pens.Black, line[0], line[1]);
                        if (t.visible)
                            g.FillPolygon(Brushes.Green, new PointF[] {
                                t.At(t.heading, 12), t.At(t.heading + 140, 8), t.At(t.heading - 140, 8) });
                    }
                }
            }
        }
    }
}
