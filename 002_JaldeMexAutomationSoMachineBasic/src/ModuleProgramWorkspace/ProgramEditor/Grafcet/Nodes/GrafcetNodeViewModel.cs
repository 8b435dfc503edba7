/*
 * Serves as the base view model for one chart element's node in the diagram, exposing its key and
 * category as strings for the diagram and its place, size and grid cell as change-notifying
 * properties. Derived classes supply the ports, link creation and the column passes for
 * transitions and ports; the presenter calls the public On…Requested methods, which forward to
 * protected abstract steps. Every settable property goes through SetValue, so PropertyChanged is
 * raised only on a real change and carries the exact names that listeners such as
 * AutomaticLinksRedraw compare.
 */
using System.ComponentModel;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// A node of the chart diagram for one element: its key and category for the diagram, its
    /// place and size, its ports and the layout passes the presenter asks for.
    /// </summary>
    public abstract class GrafcetNodeViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Protected so derived nodes can read the element and act on it through its actions
        /// interface.
        /// </summary>
        protected readonly IGrafcetElement _grafcetElement;
        protected readonly IGrafcetActions _grafcetActions;
        private Point _location;
        private int _width;
        private int _height;
        private int _row;
        private int _column;
        private bool _isGhostNode;
        private bool _editionMode;

        /// <summary>
        /// Height comes before width here; the initial size is stored directly, without raising
        /// PropertyChanged.
        /// </summary>
        protected GrafcetNodeViewModel(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, GrafcetPresenter presenter, int height, int width)
        {
            _grafcetElement = grafcetElement;
            _grafcetActions = grafcetActions;
            Presenter = presenter;
            _height = height;
            _width = width;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IGrafcetElement GrafcetElement
        {
            get { return _grafcetElement; }
        }

        public GrafcetElementType GrafcetElementType
        {
            get { return _grafcetElement.ElementType; }
        }

        public GrafcetPresenter Presenter { get; private set; }

        /// <summary>
        /// The key of the node in the diagram model: the element id.
        /// </summary>
        public string Key
        {
            // Derived on every read from the element id, so an id of 7 gives "7"; no change
            // notification is raised for it.
            get { return _grafcetElement.Id.ToString(); }
        }

        /// <summary>
        /// The template of the node in the diagram: the kind of element, by its first name
        /// (ToString of a value that has aliases may give the alias, GrafcetTransition for Transition).
        /// </summary>
        public string Category
        {
            get { return StringEnum.FirstName(GrafcetElementType); }
        }

        public Point Location
        {
            get { return _location; }
            // The name strings must stay exactly "Location", "Width" and "Height", since
            // AutomaticLinksRedraw reroutes links only on those.
            set { SetValue(ref _location, value, "Location"); }
        }

        public int Width
        {
            get { return _width; }
            set { SetValue(ref _width, value, "Width"); }
        }

        public int Height
        {
            get { return _height; }
            set { SetValue(ref _height, value, "Height"); }
        }

        public int Row
        {
            get { return _row; }
            // Row and Column are the node's grid cell, separate from Location; changing them does
            // not reroute links.
            set { SetValue(ref _row, value, "Row"); }
        }

        public int Column
        {
            get { return _column; }
            set { SetValue(ref _column, value, "Column"); }
        }

        /// <summary>
        /// True while a deletion being previewed would remove the node.
        /// </summary>
        public bool IsGhostNode
        {
            get { return _isGhostNode; }
            // Ghost and edition flags only notify listeners; nothing in this class reads them.
            set { SetValue(ref _isGhostNode, value, "IsGhostNode"); }
        }

        public bool EditionMode
        {
            get { return _editionMode; }
            set { SetValue(ref _editionMode, value, "EditionMode"); }
        }

        public abstract void UnsubscribeEvent();

        public abstract void OnUpdateLayoutRequested();

        public abstract void OnCreateLinksRequested();

        public abstract GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force);

        public abstract GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool isPortAbove);

        public void OnResetTransitionColumnRequested()
        {
            // Each public On…Requested method forwards to a protected abstract step, so the
            // presenter has one entry point while derived nodes supply the behaviour.
            ResetTransitionColumn();
        }

        public void OnUpdateTransitionColumnRequested(PortPriorityEnum priority)
        {
            UpdateTransitionColumn(priority);
        }

        public void OnResetPortColumnRequested()
        {
            ResetPortColumn();
        }

        public void OnUpdatePortColumnRequested(PortPriorityEnum priority)
        {
            UpdatePortColumn(priority);
        }

        protected abstract void ResetTransitionColumn();

        protected abstract void UpdateTransitionColumn(PortPriorityEnum priority);

        protected abstract void ResetPortColumn();

        protected abstract void UpdatePortColumn(PortPriorityEnum priority);

        protected void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            // object.Equals compares Point and int by value, so setting Location to (10, 20) twice
            // raises only one change.
            if (!Equals(field, value))
            {
                T old = field;
                // The field is written before the event so listeners read the new value.
                field = value;
                RaisePropertyChanged(propertyName, old, value);
            }
        }
    }
}
