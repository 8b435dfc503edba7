// Stands in for Northwoods.GoXam.Spot: a relative point on a node, used to place ports.
using System;

namespace Northwoods.GoXam
{
    public struct Spot : IEquatable<Spot>
    {
        public static readonly Spot None = new Spot(double.NaN, double.NaN);
        public static readonly Spot LeftSide = new Spot(0, 0.5);
        public static readonly Spot RightSide = new Spot(1, 0.5);

        /// <summary>
        /// Only fractional X and Y are kept here, without the pixel offsets that GoXam's Spot also
        /// carries.
        /// </summary>
        public Spot(double x, double y)
            : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public bool Equals(Spot other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Spot && Equals((Spot)obj);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 1);
        }

        public static bool operator ==(Spot a, Spot b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Spot a, Spot b)
        {
            return !a.Equals(b);
        }
    }
}
