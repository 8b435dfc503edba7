using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// Base for rung tree items: mirrors the rung name both ways, tracks the rung status as the
    /// message level and relays prefix changes to subclasses.
    /// </summary>
    public abstract class RungTreeItemViewModel : ProgramTreeItemViewModel, IRungTreeItemViewModel
    {
        #region Fields

        private readonly RungController _rungController;
        private readonly IlLadderController _ilLadderPouController;

        #endregion Fields

        #region IRungTreeItemViewModel implementation

        /// <summary>
        /// Gets the IL Ladder POU.
        /// </summary>
        public IlLadderPou IlLadderPou
        {
            get { return (_ilLadderPouController == null) ? null : _ilLadderPouController.Pou; }
        }

        /// <summary>
        /// Gets the IL Ladder POU Controller.
        /// </summary>
        public IlLadderController IlLadderPouController
        {
            get { return _ilLadderPouController; }
        }

        /// <summary>
        /// Gets the type of the rung tree item.
        /// </summary>
        public ProgramTreeItemType ProgramTreeItemType
        {
            get { return Type; }
        }

        /// <summary>
        /// Gets the rung entity.
        /// </summary>
        public RungEntity RungEntity
        {
            get { return (_rungController == null) ? null : _rungController.Entity; }
        }

        /// <summary>
        /// Gets the rung controller.
        /// </summary>
        public RungController RungController
        {
            get { return _rungController; }
        }

        #endregion

        /// <summary>
        /// Base constructor of RungTreeItemViewModel
        /// </summary>
        /// <param name="parent">The TreeView parent containing the RungTreeItemViewModel.</param>
        /// <param name="rungController">The controller of the rung (IL, LD, FBD...), containing the entity of the rung.</param>
        /// <param name="pouController">The controller of the IL POU containing the rung.</param>
        /// <param name="type">The type of the RungTreeItemViewModel.</param>
        /// <param name="helpSection">The help section associated.</param>
        /// <param name="isEditable">Is the ViewModel editable.</param>
        protected RungTreeItemViewModel(ITreeNodeViewModel parent, RungController rungController,
            IlLadderController pouController, ProgramTreeItemType type, string helpSection, bool isEditable)
            : base(parent, rungController.Entity.Name, type, helpSection, isEditable)
        {
            _rungController = rungController;
            _ilLadderPouController = pouController;
            Id = _rungController.Entity.Id;
            // Starts from the current status; later changes arrive through
            // RungControllerPropertyChanged.
            MessageLevel = _rungController.RungStatus;

            // Three subscriptions to objects that can outlive this item; UnsubscribeEvent must
            // detach all of them.
            _rungController.RungViewModel.RungPrefixChanged += OnRungPrefixChanged;
            _rungController.Entity.PropertyChanged += OnRungPropertyChanged;
            _rungController.PropertyChanged += RungControllerPropertyChanged;
        }

        #region ICanRename implementation

        protected override void OnNameChanged(string newName)
        {
            if (_rungController != null)
            {
                // Pushes a tree rename through the rung (recorded for undo) into the entity, which
                // then raises Name back through OnRungPropertyChanged.
                _rungController.Name = newName;
            }
        }

        protected virtual void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungEntity = sender as RungEntity;
            if (rungEntity != null && e.PropertyName == "Name")
            {
                // Assigns Name from the entity so edits made elsewhere show in the tree.
                Name = _rungController.Entity.Name;
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it to rebuild their label when the rung prefix
        /// changes.
        /// </summary>
        public virtual void OnRungPrefixChanged(object sender, EventArgs e)
        {
        }

        #endregion ICanRename implementation

        #region Event handling

        private void RungControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungController = sender as RungController;
            if (rungController != null)
            {
                if (e.PropertyName == "RungStatus")
                {
                    MessageLevel = rungController.RungStatus;
                }
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();

            // No null check here, unlike OnNameChanged, so this relies on the controller passed to
            // the constructor.
            _rungController.RungViewModel.RungPrefixChanged -= OnRungPrefixChanged;
            _rungController.Entity.PropertyChanged -= OnRungPropertyChanged;
            _rungController.PropertyChanged -= RungControllerPropertyChanged;
        }

        #endregion Event handling
    }
}
