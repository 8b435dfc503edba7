using System.Windows;
using System.Windows.Documents;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop
{
    /// <summary>
    /// The one drag image of the application: set when a drag starts, moved by the views it
    /// passes over, removed when the drag stops.
    /// </summary>
    public sealed class DragAndDropIconManager
    {
        private static readonly DragAndDropIconManager _instance = new DragAndDropIconManager();

        private DragAndDropIconManager()
        {
        }

        public static DragAndDropIconManager Instance
        {
            get { return _instance; }
        }

        public DragDropDeviceAdorner Adorner { get; private set; }

        public AdornerLayer AdornerLayer { get; private set; }

        /// <summary>
        /// The element the pointer positions are taken relative to.
        /// </summary>
        public UIElement AdornerContainer { get; private set; }

        public void SetAdorner(DragDropDeviceAdorner adorner, AdornerLayer adornerLayer, UIElement adornerContainer)
        {
            RemoveAdorner();
            Adorner = adorner;
            AdornerLayer = adornerLayer;
            AdornerContainer = adornerContainer;
            if (AdornerLayer != null && Adorner != null)
            {
                Adorner.Visibility = Visibility.Collapsed;
                AdornerLayer.Add(Adorner);
            }
        }

        public void RemoveAdorner()
        {
            if (AdornerLayer != null && Adorner != null)
            {
                AdornerLayer.Remove(Adorner);
            }
            Adorner = null;
            AdornerLayer = null;
            AdornerContainer = null;
        }

        /// <summary>
        /// Ends the drag image; same as <see cref="RemoveAdorner"/>.
        /// </summary>
        public void StopDrag()
        {
            RemoveAdorner();
        }
    }
}
