using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link
{
    /// <summary>
    /// A link of the chart diagram between two ports: from and to are the node keys, the ports
    /// are known by their ids. A link within one node (a fork or junction bar) is internal.
    /// </summary>
    public class GrafcetLinkViewModel : INotifyPropertyChanged
    {
        private bool _isGhostLink;
        private bool _isMoving;

        public GrafcetLinkViewModel()
        {
        }

        public GrafcetLinkViewModel(GrafcetPortViewModel fromPort, GrafcetPortViewModel toPort)
        {
            FromPortViewModel = fromPort;
            ToPortViewModel = toPort;
            From = fromPort.NodeElement.Key;
            To = toPort.NodeElement.Key;
            FromPort = fromPort.Id.ToString();
            ToPort = toPort.Id.ToString();
            fromPort.PropertyChanged += OnPortPropertyChanged;
            toPort.PropertyChanged += OnPortPropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string From { get; set; }

        public string To { get; set; }

        public string FromPort { get; set; }

        public string ToPort { get; set; }

        public GrafcetPortViewModel FromPortViewModel { get; private set; }

        public GrafcetPortViewModel ToPortViewModel { get; private set; }

        public GrafcetNodeViewModel FromGrafcetNodeViewModel
        {
            get { return FromPortViewModel == null ? null : FromPortViewModel.NodeElement; }
        }

        public GrafcetNodeViewModel ToGrafcetNodeViewModel
        {
            get { return ToPortViewModel == null ? null : ToPortViewModel.NodeElement; }
        }

        public bool IsInternalLink
        {
            get { return FromGrafcetNodeViewModel != null && FromGrafcetNodeViewModel == ToGrafcetNodeViewModel; }
        }

        /// <summary>
        /// True for a loop back: the link ends on a row above the one it starts from.
        /// </summary>
        public bool GoUp
        {
            get { return ToGrafcetNodeViewModel != null && FromGrafcetNodeViewModel != null && ToGrafcetNodeViewModel.GrafcetElement.Row <= FromGrafcetNodeViewModel.GrafcetElement.Row && !IsInternalLink; }
        }

        /// <summary>
        /// True while a deletion being previewed would remove the link.
        /// </summary>
        public bool IsGhostLink
        {
            get { return _isGhostLink; }
            set
            {
                if (_isGhostLink != value)
                {
                    _isGhostLink = value;
                    RaisePropertyChanged("IsGhostLink");
                }
            }
        }

        /// <summary>
        /// True while a node at one of its ends is being dragged.
        /// </summary>
        public bool IsMoving
        {
            get { return _isMoving; }
            set
            {
                if (_isMoving != value)
                {
                    _isMoving = value;
                    RaisePropertyChanged("IsMoving");
                }
            }
        }

        public void UnsubscribeEvent()
        {
            if (FromPortViewModel != null)
            {
                FromPortViewModel.PropertyChanged -= OnPortPropertyChanged;
            }
            if (ToPortViewModel != null)
            {
                ToPortViewModel.PropertyChanged -= OnPortPropertyChanged;
            }
        }

        private void OnPortPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("GoUp");
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
