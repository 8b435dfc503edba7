namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Business.Controllers.SystemSettings.Ladder;

    /// <summary>
    /// Greys the last column of a ladder panel, whose cells are read-only (transition rungs,
    /// rungs holding an HMI panel element).
    /// </summary>
    public class LadderReadOnlyColumnAdorner : Adorner
    {
        private static readonly Brush ReadOnlyBrush = new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80));

        public LadderReadOnlyColumnAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Size size = AdornedElement.RenderSize;
            double left = size.Width - LadderSettings.CellWidth;
            if (left >= 0)
            {
                drawingContext.DrawRectangle(ReadOnlyBrush, null, new Rect(left, 0, LadderSettings.CellWidth, size.Height));
            }
        }
    }
}
