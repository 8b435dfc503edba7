/*
 * Tests whether a line segment touches a rectangle. An endpoint on or inside the rectangle
 * suffices; otherwise the segment must meet one of the four edges. The edge test compares the
 * signs of cross products and falls back to a bounding-box check for points lying exactly on a
 * line.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Geometry helpers.
    /// </summary>
    public static class GeometryExtensions
    {
        /// <summary>
        /// True when the segment from <paramref name="start"/> to <paramref name="end"/> crosses or lies in the rectangle.
        /// </summary>
        public static bool LineIntersectsRect(this Point start, Point end, System.Drawing.Rectangle rectangle)
        {
            // Converts the integer System.Drawing rectangle to a WPF Rect. A negative width or
            // height makes the Rect constructor throw.
            Rect rect = new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            if (rect.Contains(start) || rect.Contains(end))
            {
                return true;
            }
            return SegmentsIntersect(start, end, rect.TopLeft, rect.TopRight)
                || SegmentsIntersect(start, end, rect.TopRight, rect.BottomRight)
                || SegmentsIntersect(start, end, rect.BottomRight, rect.BottomLeft)
                || SegmentsIntersect(start, end, rect.BottomLeft, rect.TopLeft);
        }

        private static bool SegmentsIntersect(Point a, Point b, Point c, Point d)
        {
            double d1 = Cross(c, d, a);
            double d2 = Cross(c, d, b);
            double d3 = Cross(a, b, c);
            double d4 = Cross(a, b, d);
            // A proper crossing: each segment's endpoints lie strictly on opposite sides of the
            // other segment's line.
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }
            // A zero cross product means the point is collinear, and it counts only if it also
            // lies within the other segment's extent. This covers touching ends and overlapping
            // collinear segments.
            return (d1 == 0 && OnSegment(c, d, a)) || (d2 == 0 && OnSegment(c, d, b))
                || (d3 == 0 && OnSegment(a, b, c)) || (d4 == 0 && OnSegment(a, b, d));
        }

        private static double Cross(Point origin, Point to, Point p)
        {
            // The sign tells which side of the line through origin and to holds p. For origin
            // (0,0), to (2,0) and p (1,1) it is 2·1 − 0·1 = 2.
            return (to.X - origin.X) * (p.Y - origin.Y) - (to.Y - origin.Y) * (p.X - origin.X);
        }

        private static bool OnSegment(Point a, Point b, Point p)
        {
            return p.X >= System.Math.Min(a.X, b.X) && p.X <= System.Math.Max(a.X, b.X)
                && p.Y >= System.Math.Min(a.Y, b.Y) && p.Y <= System.Math.Max(a.Y, b.Y);
        }
    }
}
