using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Online changes of the ladder: the rungs edited while connected are sent to the controller
    /// or undone back to what the controller holds. The controller is reached through
    /// ConnectionPollingService (a stand-in that refuses every exchange when nothing is connected).
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private string _ladderInController;
        private ProjectDescriptor _applicationInController;
        private int _undoCountAtSend;
        private ConnectionPollingService _connection;

        /// <summary>The link to the controller (the application's one unless set).</summary>
        public ConnectionPollingService Connection
        {
            get { return _connection ?? ConnectionPollingService.Instance; }
            set
            {
                Connection.StateChanged -= OnConnectionStateChanged;
                _connection = value;
                _ladderInController = null;
                Connection.StateChanged += OnConnectionStateChanged;
                OnConnectionStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// On connection, and when an application is downloaded, the controller holds the project's
        /// ladder: the online changes are counted from there, with the undo history's depth; on
        /// disconnection there are none.
        /// </summary>
        private void OnConnectionStateChanged(object sender, EventArgs e)
        {
            if (!Connection.IsConnected)
            {
                _ladderInController = null;
            }
            else if (_ladderInController == null || Connection.ReadApplication() != _applicationInController)
            {
                _ladderInController = LadderSignature;
                _undoCountAtSend = TransactionManager.UndoCount;
                _applicationInController = Connection.ReadApplication();
            }
        }

        /// <summary>
        /// The operands of every rung of the project and the kind and place of each ladder element,
        /// POU by POU: what an online change alters.
        /// </summary>
        private string LadderSignature
        {
            get
            {
                return string.Join("\n", CurrentProject.SoftwareConfiguration.Pous.OfType<IlLadderPou>()
                    .Select(p => p.Name + ":" + string.Join("|", p.RungEntities.Select(r => string.Join(" ", GetRungOperands(r))
                        + " " + string.Join(" ", r.LadderElements.Select(e => e.ElementType + "@" + e.Row + "," + e.Column))))));
            }
        }

        /// <summary>
        /// The ladder differs from the one the connected controller holds.
        /// </summary>
        public bool HasLadderChanges
        {
            get { return Connection.IsConnected && _ladderInController != null && _ladderInController != LadderSignature; }
        }

        public bool SendLadderChangesCanExecute()
        {
            return !ApplicationContext.IsLocked && HasLadderChanges;
        }

        /// <summary>Sends the changes to the application the controller holds, while it runs or not; a refusal of the controller is logged and the changes stay pending.</summary>
        public void SendLadderChangesExecute()
        {
            if (!SendLadderChangesCanExecute())
            {
                return;
            }
            try
            {
                Connection.WriteOnlineChanges(CurrentProject);
                _applicationInController = Connection.ReadApplication();
                _ladderInController = LadderSignature;
                _undoCountAtSend = TransactionManager.UndoCount;
                foreach (var rung in IlLadderControllers.SelectMany(c => c.Rungs))
                    rung.MarkSynchronized();
            }
            catch (InvalidOperationException e)
            {
                LogError(e.Message);
            }
        }

        public bool UndoLadderChangesCanExecute()
        {
            return HasLadderChanges && TransactionManager.UndoCount > _undoCountAtSend;
        }

        /// <summary>Undoes the changes made since the controller got the ladder.</summary>
        public void UndoLadderChangesExecute()
        {
            if (!UndoLadderChangesCanExecute())
            {
                return;
            }
            while (TransactionManager.UndoCount > _undoCountAtSend)
            {
                TransactionManager.Undo();
            }
        }
    }
}
