using System;
using PolygonLib;

namespace WheelLib
{
    public class Wheel
    {
        // Atributy
        private int teeth;
        private Point cent;
        private Polygon body;

        // Konstruktor z počtem zubů a poloměrem vnější kružnice
        public Wheel(int teeth, double r)
        {
            double alf, tmp1, tmp2;
            double rad = teeth / 2.0;
            // Each tooth spans 4*alf = 2*PI/teeth; for 10 teeth alf is 9 degrees and a tooth spans
            // 36 degrees. Teeth must be positive, since zero makes rad zero and the later division
            // by rad meaningless.
            alf = Math.PI / (2 * teeth);
            // Root points lie on radius rad-1 and tip points on rad+1; with 10 teeth these are 4
            // and 6 before scaling.
            tmp2 = rad - 1.0;
            tmp1 = rad + 1.0;
            this.teeth = teeth;

            cent = new Point(0.0, 0.0);
            body = new Polygon();

            double x, y;

            // Jednotlivé body na obvodu pomocí tmp1 a tmp2 (budou poloměry) a úhlu alf
            for (int i = 0; i < teeth; i++)
            {
                x = tmp2 * Math.Cos(-1.5 * alf + 4 * alf * i);
                y = tmp2 * Math.Sin(-1.5 * alf + 4 * alf * i);
                body.AddPoint(new Point(x, y));

                x = tmp1 * Math.Cos(-0.5 * alf + 4 * alf * i);
                y = tmp1 * Math.Sin(-0.5 * alf + 4 * alf * i);
                body.AddPoint(new Point(x, y));

                x = tmp1 * Math.Cos(0.5 * alf + 4 * alf * i);
                y = tmp1 * Math.Sin(0.5 * alf + 4 * alf * i);
                body.AddPoint(new Point(x, y));

                x = tmp2 * Math.Cos(1.5 * alf + 4 * alf * i);
                y = tmp2 * Math.Sin(1.5 * alf + 4 * alf * i);
                body.AddPoint(new Point(x, y));
            }

            // Scale ozubení podle poměru poloměru t©Žížky k poloměru vnější kružnice
            body.Scale(r / rad, r / rad);
        }

        // Otočení ozubeného kola kolem vlastní osy
        public void Rotate(double angle)
        {
            body.Rotate(cent, angle);
        }

        // Přesunutí ozubeného kola
        public void Move(double dX, double dY)
        {
            body.Move(dX, dY);
            // The centre must follow the body, or Rotate would pivot about the old position.
            cent.SetX(cent.GetX() + dX);
            cent.SetY(cent.GetY() + dY);
        }
    }
}
