using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController : INotifyPropertyChanged
    {
        private Entities.Program.Pou.PouBase _pou;
        private Entities.Program.MessageLevel _pouStatus;
        private readonly ObservableCollection<RungController> _selectedRungs = new ObservableCollection<RungController>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The rungs selected in the unit's editor, in selection order (empty for units without rungs).
        /// </summary>
        public ObservableCollection<RungController> SelectedRungs
        {
            get { return _selectedRungs; }
        }

        /// <summary>
        /// The POU of the project this controller edits.
        /// </summary>
        public Entities.Program.Pou.PouBase Pou
        {
            get { return _pou; }
            set
            {
                _pou = value;
                PouViewModel = new PouViewModel(this);
                OnPouChanged();
            }
        }

        /// <summary>
        /// The unit as the tree and the editors rename it.
        /// </summary>
        public PouViewModel PouViewModel { get; private set; }

        /// <summary>
        /// The program the unit belongs to, for the rules that look at the other units.
        /// </summary>
        public SoftwareConfiguration Software { get; set; }

        /// <summary>
        /// Where the changes to the unit are recorded for undo; none records nothing.
        /// </summary>
        public ITransactionManager TransactionManager { get; set; }

        /// <summary>
        /// False while the unit is protected against changes.
        /// </summary>
        public bool IsUnlocked
        {
            get { return !IsLocked; }
        }

        public bool IsLocked { get; set; }

        /// <summary>
        /// The application context and open project, given by the workspace that opens the editor.
        /// </summary>
        public ISoMachineBasicContext Context { get; set; }

        /// <summary>
        /// True when neither the unit nor the project is protected against changes (no context:
        /// only the unit's lock counts).
        /// </summary>
        public bool CanEdit
        {
            get { return IsUnlocked && (Context == null || Context.ApplicationContext.CanEditConfiguration); }
        }

        /// <summary>
        /// The worst message level of the unit after the last check.
        /// </summary>
        public Entities.Program.MessageLevel PouStatus
        {
            get { return _pouStatus; }
            set
            {
                _pouStatus = value;
                RaisePropertyChanged("PouStatus");
            }
        }

        /// <summary>
        /// Lets a derived controller follow the content of the unit it edits.
        /// </summary>
        /// <summary>What a copy would take from the unit's editor now; None when nothing is selected.</summary>
        public virtual CopyType GetHighestCopyType
        {
            get { return CopyType.None; }
        }

        /// <summary>What a cut would take: what a copy takes, while the unit can be edited.</summary>
        public CopyType GetHighestCutType
        {
            get { return CanEdit ? GetHighestCopyType : CopyType.None; }
        }

        /// <summary>What a paste would put into the unit's editor from the clipboard; None when it takes nothing.</summary>
        public virtual CopyType GetHighestPasteType
        {
            get { return CopyType.None; }
        }

        public bool CanCopy()
        {
            return GetHighestCopyType != CopyType.None;
        }

        public bool CanCut()
        {
            return GetHighestCutType != CopyType.None;
        }

        public bool CanPaste()
        {
            return CanEdit && GetHighestPasteType != CopyType.None;
        }

        /// <summary>Copies what <see cref="GetHighestCopyType"/> names to the clipboard.</summary>
        public void Copy()
        {
            if (CanCopy()) Copy(GetHighestCopyType, false);
        }

        /// <summary>Copies what <see cref="GetHighestCutType"/> names and removes it from the unit.</summary>
        public void Cut()
        {
            if (CanCut()) Copy(GetHighestCutType, true);
        }

        /// <summary>Puts the clipboard's content into the unit, as <see cref="GetHighestPasteType"/> names it.</summary>
        public void Paste()
        {
            if (CanPaste()) Paste(GetHighestPasteType);
        }

        /// <summary>Copies (and with <paramref name="remove"/> cuts) the selection of the kind given; only called for a kind the unit named.</summary>
        protected virtual void Copy(CopyType type, bool remove)
        {
            throw new InvalidOperationException("Nothing of the kind " + type + " can be copied from this unit.");
        }

        /// <summary>Pastes the clipboard's content of the kind given; only called for a kind the unit named.</summary>
        protected virtual void Paste(CopyType type)
        {
            throw new InvalidOperationException("Nothing of the kind " + type + " can be pasted into this unit.");
        }

        /// <summary>
        /// A controller of its own for a unit shown outside the workspace (the project report):
        /// the workspace does not keep it, and <paramref name="isLocked"/> protects the unit
        /// against changes through it.
        /// </summary>
        public static PouController Create(PouType type, ProgramOrganizationUnits pou, ITransactionManager transactionManager, bool isLocked)
        {
            PouController controller;
            switch (type)
            {
                case PouType.Grafcet:
                    controller = new Grafcet.GrafcetController(SoMachineBasicContext.Instance, transactionManager);
                    break;
                case PouType.Step:
                    controller = new Grafcet.StepPouController((IlLadderPou)pou, transactionManager);
                    break;
                case PouType.Transition:
                    controller = new Grafcet.TransitionPouController((IlLadderPou)pou, transactionManager);
                    break;
                case PouType.UserFunction:
                    controller = new UserFunction.UserFunctionPouController((UserFunctionPou)pou, transactionManager);
                    break;
                case PouType.UserFunctionBlock:
                    controller = new UserFunctionBlock.UserFunctionBlockPouController((UserFunctionBlockPou)pou, transactionManager);
                    break;
                default:
                    controller = new IlLadder.IlLadderController((IlLadderPou)pou, transactionManager);
                    break;
            }
            controller.Context = SoMachineBasicContext.Instance;
            controller.Software = controller.Context.CurrentProject.SoftwareConfiguration;
            controller.TransactionManager = transactionManager;
            controller.IsLocked = isLocked;
            controller.Pou = (Entities.Program.Pou.PouBase)pou;
            return controller;
        }

        protected virtual void OnPouChanged()
        {
            RaisePropertyChanged("Pou");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
