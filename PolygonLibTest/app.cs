/*
 * Three console entry points exercise the wheel and polygon classes. WheelTest builds two equal
 * wheels, turns and shifts the second one, then spins both in opposite directions without end.
 * TestPoly1 moves, scales or rotates one polygon for each key pressed. TestPoly builds polygons,
 * prints them and applies transformations, pausing for Enter between steps.
 */
using System;
using WheelLib;
using PolygonLib;
using Unit4.CollectionsLib;
using System.Threading;

namespace PolygonLibTest
{
  class WheelTest
      {
        static void Main(string[] args)
        {
            int teeth = 12;
            double radius = 100.0;
            double one_step = 1.5;

            Wheel W1 = new Wheel(teeth, radius);
            Wheel W2 = new Wheel(teeth, radius);
            // 180 / teeth is integer division: with 12 teeth it gives 15, half of the 30 per
            // tooth, so W2 turns by 195.
            W2.Rotate(180 + 180 / teeth);
            // Shifting by two radii (200) along x places W2 beside W1.
            W2.Move(2 * radius, 0);
            Console.ReadKey(true);
         


            for (; ; )
            {
                W1.Rotate(one_step);
                // Equal and opposite steps keep the two wheels turning in step; the loop has no
                // exit.
                W2.Rotate(-one_step);
                Thread.Sleep(1);
            }  
            
        }
    }
  class TestPoly1
    {
    static void Main(string[] args)
    {
      Polygon p = new Polygon(6, new Point(100, -50), 100);
      // The first key is read before the loop, and each pass reads the next one at the end; keys
      // without a case leave the polygon unchanged.
      ConsoleKeyInfo k = Console.ReadKey(true);
      for(; ; )
      {
        switch(k.Key)
        {
          case ConsoleKey.LeftArrow : 
            p.Move(-5, 0);
            break;
          case ConsoleKey.RightArrow :   
            p.Move(5, 0);
            break;
          case ConsoleKey.UpArrow :   
            p.Move(0, 5);
            break;
          case ConsoleKey.DownArrow :   
            p.Move(0, -5);
            break;
          case ConsoleKey.Home : 
            Point q = p.Center();
            // Moving by the negated center puts the center at the origin.
            p.Move(-q.GetX(), -q.GetY());
            break;
          case ConsoleKey.B : 
            p.Scale(1.1,1.1);
            break;
          case ConsoleKey.S : 
            // 10/11 is the inverse of 1.1, so S undoes one B.
            p.Scale(10.0/11.0, 10.0/11.0);
            break;
          case ConsoleKey.F1 : 
            p.Rotate(5);
            break;
          case ConsoleKey.F2 : 
            p.Rotate(-5);
            break;
        }
        k = Console.ReadKey(true);
      }
    }
  }



  class TestPoly
  {
    static void Main(string[] args)
    {
      Polygon poly = new Polygon(6, new Point(100, -50), 100);
      Console.WriteLine(poly);
      Console.WriteLine("--------------------------------");
      Polygon poly2 = new Polygon();
      poly2.AddPoint(new Point(0, 100));
      poly2.AddPoint(new Point(100, 100));
      poly2.AddPoint(new Point(100, 0));
      poly2.AddPoint(new Point(0, 0));
      Point pp = new Point(0, 100);
      if( poly2.Exists( pp ))
        Console.WriteLine("Point {0} Exists in Polygon {1}", pp, poly2);
      Console.WriteLine("--------------------------------");
      List<Point> lista = poly2.GetAllPoints();
      Console.WriteLine("All Points in list: " + lista);
      Console.WriteLine("--------------------------------");
      Console.WriteLine( poly2 );
      // Each ReadLine waits for Enter before the next transformation runs.
      Console.ReadLine();
      poly2.Move( 100, 200);
      Console.ReadLine();
      poly2.Scale( 0.5, 0.5 );
      Console.ReadLine();
      poly2.Rotate( 30);
      Console.ReadLine();
      poly.Rotate(90);
      poly2.Rotate( new Point( 0, 0 ), 30 );
    }
  }
}
