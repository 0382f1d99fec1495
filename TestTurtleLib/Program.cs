/*
 * Runs a fixed series of calls on one Turtle, waiting for Enter between stages so each can be
 * observed.
 */
using System;
using TurtleLib;

namespace TestTurtleLib
{
  class Program
  {
    static void Main(string[] args)
    {
     Turtle t = new Turtle();
      t.TurnLeft(45);
      // ReadLine blocks until Enter is pressed.
      Console.ReadLine();
      t.SetHeading(-30);
      t.TailDown();
      t.SetDelay(0);
      Console.ReadLine();
      t.TailDown();
      t.MoveTo(-300, 150);
      Console.ReadLine();
      t.MoveHome();
      Console.ReadLine();
      t.TailDown();
      t.MoveTo(-300, -150);
      t.MoveTo(0, 0);
   }
  }
}
