/*
 * Provides the shared base for program-tree nodes backed by a POU controller. The constructors
 * store the controller, copy its POU Id and status, and subscribe to three change sources. Status
 * changes on the controller update MessageLevel. Name changes on the POU view model update the
 * node name. POU changes go to a virtual handler for derived classes. Renaming the node goes the
 * other way, from OnNameChanged to PouViewModel.Name. UnsubscribeEvent detaches what the
 * constructors attached.
 */
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using System;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public abstract class PouTreeItemViewModel : ProgramTreeItemViewModel, IPouTreeItemViewModel
    {
        #region Fields

        /// <summary>
        /// Null only when the name-taking constructor received no controller.
        /// </summary>
        private readonly PouController _pouController;

        #endregion

        #region Properties

        public ProgramOrganizationUnits Pou
        {
            get { return _pouController != null ? _pouController.Pou : null; }
        }

        public PouController PouController
        {
            get { return _pouController; }
        }

        public ProgramTreeItemType ProgramTreeItemType
        {
            get { return Type; }
        }

        /// <summary>
        /// Red marks an Edo node with no linked controller, which is an unassociated event. The
        /// base IsSelected setter raises the TextColor change notification.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                // if item type is EDO then node is RE1 and is consider as an EDO empty (PT60366)
                if (Type == ProgramTreeItemType.Edo && this.PouController == null)
                {
                    return Brushes.Red;
                }
                else
                {
                    return IsSelected ? Brushes.White : BlackColor;
                }

            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Reads pouController.Pou.Name before the body runs, so the controller and its Pou must be
        /// non-null. The subscriptions below also require PouViewModel to be non-null.
        /// </summary>
        protected PouTreeItemViewModel(ITreeNodeViewModel parent, PouController pouController, ProgramTreeItemType programTreeItemType, string helpSection, bool isEditable)
            : base(parent, pouController.Pou.Name, programTreeItemType, helpSection, isEditable)
        {
            _pouController = pouController;
            Id = _pouController.Pou.Id;
            MessageLevel = _pouController.PouStatus;

            // These three subscriptions must match the removals in UnsubscribeEvent, or the
            // controller keeps this node alive and keeps updating it.
            _pouController.PropertyChanged += OnIlLadderPouControllerPropertyChanged;
            _pouController.Pou.PropertyChanged += OnPouPropertyChanged;
            _pouController.PouViewModel.PropertyChanged += OnPouViewModelPropertyChanged;
        }

        /// <summary>
        /// Accepts a null controller. The node then keeps its default Id and MessageLevel and
        /// receives no change notifications.
        /// </summary>
        protected PouTreeItemViewModel(ITreeNodeViewModel parent, PouController pouController, ProgramTreeItemType programTreeItemType, string helpSection, bool isEditable, string name)
            : base(parent, name, programTreeItemType, helpSection, isEditable)
        {
            _pouController = pouController;
            if (_pouController != null)
            {
                Id = _pouController.Pou.Id;
                MessageLevel = _pouController.PouStatus;

                _pouController.PropertyChanged += OnIlLadderPouControllerPropertyChanged;
                _pouController.Pou.PropertyChanged += OnPouPropertyChanged;
                _pouController.PouViewModel.PropertyChanged += OnPouViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Propagates changes in name from view to controller.
        /// </summary>
        /// <param name="newName">New name.</param>
        protected override void OnNameChanged(string newName)
        {
            if (_pouController != null)
            {
                // A rename made in the tree reaches the POU view model here. Without the guard, a
                // node with no controller would throw.
                _pouController.PouViewModel.Name = newName;
            }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Handles any PouController, not just IL/Ladder ones, and mirrors only its PouStatus into
        /// MessageLevel.
        /// </summary>
        protected virtual void OnIlLadderPouControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var pouController = sender as PouController;
            if (pouController != null && e.PropertyName == "PouStatus")
            {
                MessageLevel = pouController.PouStatus;
            }
        }

        /// <summary>
        /// Updates associated pou instance description in tree when pou description is changed
        /// Need to be overriden for each derived class.
        /// </summary>
        /// <param name="sender">Pou.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnPouPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Child classes should override this method.
        }
        #endregion

        #region EventsMethods
        private void OnPouViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var pouViewModel = sender as PouViewModel;
            if ((pouViewModel != null) && (e.PropertyName == "Name"))
            {
                // Assigning Name runs OnNameChanged, which writes the same value back to the view
                // model. Its PropertyChanged, if raised, then finds Name unchanged and stops.
                this.Name = pouViewModel.Name;
            }
        }

        public override void UnsubscribeEvent()
        {
            // The base call removes the context handlers and recurses into the children. This
            // method then detaches the controller handlers, and it skips them when no controller
            // was ever linked.
            base.UnsubscribeEvent();
            if (_pouController != null)
            {
                _pouController.PropertyChanged -= this.OnIlLadderPouControllerPropertyChanged;
                _pouController.Pou.PropertyChanged -= OnPouPropertyChanged;
                _pouController.PouViewModel.PropertyChanged -= this.OnPouViewModelPropertyChanged;
            }
        }
        #endregion
    }
}
