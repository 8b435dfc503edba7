/*
 * Reroutes upward-going Grafcet links so that their vertical run sits in a side lane beside the
 * steps and transitions it passes. It takes the route the base GoXam router computes and keeps its
 * start and end runs. The points in between are moved sideways by a column offset from
 * ComputeOffset and snapped near a cell boundary. ComputeOffset picks a side (left or right) from
 * where the link's two columns fall among the linked elements in its row range, then pushes
 * further out past any columns those elements use.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Northwoods.GoXam;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
   public class CustomRoute : Route
   {
      /// <summary>
      /// Pixel gap kept between a snapped vertical segment and the nearest cell boundary.
      /// </summary>
      private const int WireDelta = 5;

      protected override bool ComputePoints()
      {
         // The base route must be computed first, since the rewrite below only edits the points it
         // produced.
         bool result = base.ComputePoints();

         var newPoints = new List<Point>();

         var currentLink = Link.Data as GrafcetLinkViewModel;

         // Only links flagged GoUp with more than six points are reshaped; all others keep the
         // base route.
         if (Points.Any() && Points.Count > 6 && currentLink != null && currentLink.GoUp)
         {
            int nendIndex = 0;
            int pendIndex = Points.Count - 2;
            double minX = Points[0].X;
            double maxX = Points[Points.Count - 1].X;

            int offset = ComputeOffset(currentLink);

            // Points sharing the first point's X form the leading vertical run and are copied
            // unchanged.
            while (nendIndex < Points.Count && Points[nendIndex].X == minX)
            {
               newPoints.Add(Points[nendIndex]);
               nendIndex++;
            }

            // Walks back from the second-to-last point over trailing points at the final X, while
            // each next point is at the same height or lower. Those points stay fixed.
            while (pendIndex >= 0 && Points[pendIndex].X == maxX && Points[pendIndex + 1].Y >= Points[pendIndex].Y)
            {
               pendIndex--;
            }

            // If every point shares the first X, or the backward walk passes the first point, the
            // base route is kept.
            if (nendIndex != Points.Count && pendIndex >= 0)
            {
               // Each iteration adds one point, so newPoints[i] matches Points[i] and
               // newPoints[nendIndex - 1] is the already-moved previous point.
               for (; nendIndex <= pendIndex; ++nendIndex)
               {
                  // A middle point already at the end X takes the previous moved X and the next
                  // point's Y, so the segment stays vertical. Points[nendIndex + 1] exists because
                  // nendIndex is at most Count - 2.
                  if (Points[nendIndex].X == maxX)
                  {
                     newPoints.Add(new Point(newPoints[nendIndex - 1].X, Points[nendIndex + 1].Y));
                     continue;
                  }

                  double x = Points[nendIndex].X + offset;
                  // Snaps by the position inside a cell. A mod of 10 to 109 moves X to cell start
                  // + WireDelta; for example, mod 50 subtracts 5 + 40 = 45. A mod of 110 to 210
                  // moves X to the next cell start − WireDelta. Any other mod, including negative
                  // ones from negative X, leaves X unchanged.
                  int mod = (int)x % GrafcetHelper.CellSize;
                  if (mod != 0)
                  {
                     if (mod < 110)
                     {
                        if (mod >= 10)
                        {
                           x -= WireDelta + mod - 10;
                        }
                     }
                     else if (mod <= 210)
                     {
                        x += GrafcetHelper.CellSize - WireDelta - mod;
                     }
                  }

                  newPoints.Add(new Point(x, Points[nendIndex].Y));
               }

               // Copies the trailing points kept by the backward walk after the moved middle
               // section.
               for (int i = pendIndex + 1; i < Points.Count; ++i)
               {
                  newPoints.Add(Points[i]);
               }

               Points = newPoints;
            }
         }

         return result;
      }

      /// <summary>
      /// Returns a pixel offset in multiples of GrafcetHelper.CellSize. It is 0 when no linked step
      /// or transition lies in the row range, or when they all share one column.
      /// </summary>
      private static int ComputeOffset(GrafcetLinkViewModel link)
      {
         int offset = 0;

         // compute arrow position according to ascendant linked step columns
         // find all ascendant linked steps
         List<IGrafcetElement> foundSteps = new List<IGrafcetElement>();
         GrafcetHelper.FindAllLinkedElements(link.FromGrafcetNodeViewModel.GrafcetElement, GrafcetElementType.DivBranchClose, foundSteps);
         GrafcetHelper.FindAllLinkedElements(link.FromGrafcetNodeViewModel.GrafcetElement, GrafcetElementType.ConBranchClose, foundSteps);

         int minRow = Math.Min(link.ToGrafcetNodeViewModel.Row, link.FromGrafcetNodeViewModel.Row);
         int maxRow = Math.Max(link.ToGrafcetNodeViewModel.Row, link.FromGrafcetNodeViewModel.Row);
         // Only elements whose rows lie between the link's two rows, inclusive, affect the side.
         List<GrafcetNodeStep> steps = foundSteps.OfType<GrafcetNodeStep>().Where(s => s.Row >= minRow && s.Row <= maxRow).ToList();
         List<GrafcetTransition> transitions = foundSteps.OfType<GrafcetTransition>().Where(t => t.Row >= minRow && t.Row <= maxRow).ToList();

         if (steps.Any() || transitions.Any())
         {
            int minColumn = steps.Any() ? steps.Min(s => s.Column) : transitions.Min(t => t.Column);
            int maxColumn = steps.Any() ? steps.Max(s => s.Column) : transitions.Max(t => t.Column);
            if (transitions.Any())
            {
               minColumn = Math.Min(minColumn, transitions.Min(s => s.Column));
               maxColumn = Math.Max(maxColumn, transitions.Max(s => s.Column));
            }

            bool onLeft = false;
            bool onRight = false;
            if (minColumn != maxColumn)
            {
               // Each column's place in the range scales from 0 to 1. For example, with columns 0
               // to 4, from 1 and to 2: 0.25 and 0.5 average to 0.375, which is ≤ 0.5, so the link
               // goes left.
               double pos = ((double)link.FromGrafcetNodeViewModel.Column - minColumn) / (maxColumn - minColumn);
               double destPos = ((double)link.ToGrafcetNodeViewModel.Column - minColumn) / (maxColumn - minColumn);

               double totalPos = (pos + destPos) / 2;
               if (totalPos <= 0.5)
               {
                  onLeft = true;
                  offset = ForceOnLeft();
               }
               else
               {
                  onRight = true;
                  offset = ForceOnRight();
               }
            }

            // compute arrow position according to area steps positions
            int minAreaRow = Math.Min(link.ToGrafcetNodeViewModel.Row, link.FromGrafcetNodeViewModel.Row);
            int maxAreaRow = Math.Max(link.ToGrafcetNodeViewModel.Row, link.FromGrafcetNodeViewModel.Row);
            List<GrafcetNodeStep> areaSteps = foundSteps.OfType<GrafcetNodeStep>().Where(s => s.Row >= minAreaRow && s.Row <= maxAreaRow).ToList();
            List<GrafcetTransition> areaTransitions = foundSteps.OfType<GrafcetTransition>().Where(s => s.Row >= minAreaRow && s.Row <= maxAreaRow).ToList();

            if (areaSteps.Any())
            {
               if (onLeft)
               {
                  int minColumnInUse = areaSteps.Min(s => s.Column);
                  if (areaTransitions.Any())
                  {
                     minColumnInUse = Math.Min(minColumnInUse, areaTransitions.Min(t => t.Column));
                  }

                  if (minColumnInUse < link.FromGrafcetNodeViewModel.Column)
                  {
                     int extraCorrection = 0;
                     // When the target is not right of the source, one column less is added. For
                     // example, from 3, to 3 and leftmost column 1 give −(3 − 1 − 1) cells, so the
                     // total becomes −2 cells.
                     if (link.ToGrafcetNodeViewModel.Column <= link.FromGrafcetNodeViewModel.Column)
                     {
                        extraCorrection = 1;
                     }

                     offset -= (link.FromGrafcetNodeViewModel.Column - extraCorrection - minColumnInUse) * GrafcetHelper.CellSize;
                  }
                  else if (link.ToGrafcetNodeViewModel.Column == link.FromGrafcetNodeViewModel.Column)
                  {
                     // No element lies left of the source, and both ends share a column, so the
                     // link is not shifted.
                     offset = 0;
                  }
               }
               else if (onRight)
               {
                  int maxColumnInUse = areaSteps.Max(s => s.Column);
                  if (areaTransitions.Any())
                  {
                     maxColumnInUse = Math.Max(maxColumnInUse, areaTransitions.Max(t => t.Column));
                  }

                  if (maxColumnInUse > link.FromGrafcetNodeViewModel.Column)
                  {
                     int extraCorrection = 0;
                     // Mirrors the left case, but here the correction applies only when the target
                     // is right of the source.
                     if (link.ToGrafcetNodeViewModel.Column > link.FromGrafcetNodeViewModel.Column)
                     {
                        extraCorrection = 1;
                     }

                     offset += (maxColumnInUse - extraCorrection - link.FromGrafcetNodeViewModel.Column) * GrafcetHelper.CellSize;
                  }
               }
            }
         }

         return offset;
      }

      /// <summary>
      /// Base one-cell shift to the left, used before the extra correction for columns in use.
      /// </summary>
      private static int ForceOnLeft()
      {
         return -GrafcetHelper.CellSize;
      }

      /// <summary>
      /// Base one-cell shift to the right, mirroring ForceOnLeft.
      /// </summary>
      private static int ForceOnRight()
      {
         return GrafcetHelper.CellSize;
      }
   }
}
