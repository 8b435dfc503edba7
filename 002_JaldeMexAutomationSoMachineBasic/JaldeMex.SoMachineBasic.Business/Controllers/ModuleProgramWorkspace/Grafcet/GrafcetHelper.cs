using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet
{
    /// <summary>
    /// Walks along the links of a chart and maps chart coordinates to its grid cells.
    /// </summary>
    public static class GrafcetHelper
    {
        /// <summary>
        /// Side of a grid cell in chart coordinates; cell (0, 0) starts one cell from the origin.
        /// </summary>
        public const int CellSize = 220;

        public const int GridSize = 32;

        public static int GetGrafcetRow(Point point)
        {
            return (int)Math.Floor(point.Y / CellSize) - 1;
        }

        public static int GetGrafcetColumn(Point point)
        {
            return (int)Math.Floor(point.X / CellSize) - 1;
        }

        /// <summary>
        /// The step bit %X(number) of the open project, or null.
        /// </summary>
        public static GrafcetStep GetStep(int number)
        {
            return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.GrafcetSteps.FirstOrDefault(s => s.Index == number);
        }

        /// <summary>
        /// The elements of the type reached from the start along outgoing links. With stopAtFound,
        /// the walk does not go past an element it found.
        /// </summary>
        public static IList<IGrafcetElement> FindElementsFrom(IGrafcetElement start, GrafcetElementType type, bool stopAtFound)
        {
            return Walk(start, type, stopAtFound, e => e.Successors);
        }

        /// <summary>
        /// Same as FindElementsFrom along incoming links.
        /// </summary>
        public static IList<IGrafcetElement> FindElementsTo(IGrafcetElement start, GrafcetElementType type, bool stopAtFound)
        {
            return Walk(start, type, stopAtFound, e => e.Predecessors);
        }

        /// <summary>
        /// Adds to found every element of the type linked, in either direction, to the start.
        /// </summary>
        public static void FindAllLinkedElements(IGrafcetElement start, GrafcetElementType type, IList<IGrafcetElement> found)
        {
            foreach (var element in Walk(start, null, false, e => e.Successors.Concat(e.Predecessors)).Where(e => e.ElementType == type && !found.Contains(e)))
            {
                found.Add(element);
            }
        }

        private static IList<IGrafcetElement> Walk(IGrafcetElement start, GrafcetElementType? type, bool stopAtFound, Func<IGrafcetElement, IEnumerable<IGrafcetElement>> next)
        {
            var found = new List<IGrafcetElement>();
            var visited = new HashSet<IGrafcetElement> { start };
            var queue = new Queue<IGrafcetElement>(next(start));
            while (queue.Count > 0)
            {
                var element = queue.Dequeue();
                if (element == null || !visited.Add(element))
                {
                    continue;
                }
                bool match = type == null || element.ElementType == type.Value;
                if (match)
                {
                    found.Add(element);
                }
                if (!(match && stopAtFound))
                {
                    foreach (var following in next(element))
                    {
                        queue.Enqueue(following);
                    }
                }
            }
            return found;
        }
    }
}
