using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Cross references: the rungs of the project's POUs that use an address.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private IList<KeyValuePair<string, int>> _crossReferences = new List<KeyValuePair<string, int>>();

        /// <summary>The last references searched: POU name and rung index (from 0).</summary>
        public IList<KeyValuePair<string, int>> CrossReferences
        {
            get { return _crossReferences; }
            private set { _crossReferences = value; RaisePropertyChanged("CrossReferences"); }
        }

        /// <summary>The address whose references were searched last.</summary>
        public string CrossReferencesAddress { get; private set; }

        /// <summary>The rungs of every IL/Ladder POU whose operands hold the address (a bit of a word counts).</summary>
        public IList<KeyValuePair<string, int>> GetCrossReferences(string address)
        {
            var key = address.Trim().ToUpperInvariant();
            return CurrentProject.SoftwareConfiguration.Pous.OfType<IlLadderPou>()
                .SelectMany(p => p.RungEntities.Select((r, i) => new { Pou = p, Rung = r, Index = i }))
                .Where(x => GetRungOperands(x.Rung).Any(o => o == key || o.StartsWith(key + ":X", StringComparison.Ordinal)))
                .Select(x => new KeyValuePair<string, int>(x.Pou.Name, x.Index))
                .ToList();
        }

        public bool ShowCrossRefFromGridsCommandCanExecute(string address)
        {
            return !string.IsNullOrWhiteSpace(address) && address.Trim().StartsWith("%", StringComparison.Ordinal);
        }

        /// <summary>Searches the references of the address chosen in a mapping grid, in the cross references pane it opens.</summary>
        public void ShowCrossRefFromGridsCommandExecute(string address)
        {
            if (ShowCrossRefFromGridsCommandCanExecute(address))
            {
                OpenPropertyView(WorkspaceViewType.CrossReferenceView, ViewTitle(WorkspaceViewType.CrossReferenceView));
                CrossReferencesAddress = address.Trim();
                CrossReferences = GetCrossReferences(address);
            }
        }

        /// <summary>The address of the one ladder element selected in the rung shown, or null.</summary>
        private string SelectedLadderAddress
        {
            get
            {
                var rung = GetSelectedRungController();
                var elements = rung == null ? new List<Ladder.ViewModels.LadderElementViewModel>() : rung.SelectedElements.ToList();
                var match = elements.Count == 1 && elements[0].Descriptor != null ? RungOperand.Match(elements[0].Descriptor) : null;
                return match != null && match.Success ? match.Value.ToUpperInvariant() : null;
            }
        }

        public bool ShowCrossRefFromLadderCommandCanExecute()
        {
            return SelectedLadderAddress != null;
        }

        /// <summary>Searches the references of the address of the ladder element selected, in the cross references pane it opens.</summary>
        public void ShowCrossRefFromLadderCommandExecute()
        {
            var address = SelectedLadderAddress;
            if (address != null)
            {
                OpenPropertyView(WorkspaceViewType.CrossReferenceView, ViewTitle(WorkspaceViewType.CrossReferenceView));
                CrossReferencesAddress = address;
                CrossReferences = GetCrossReferences(address);
            }
        }

        /// <summary>The user function block POU of the instance selected in the ladder, or null.</summary>
        private Entities.Program.Pou.PouBase SelectedUdfbDefinition
        {
            get
            {
                var address = SelectedLadderAddress;
                var instance = address == null ? null : Context.PlcObjects.GetPlcObject(address, false, true) as Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock.UserDefineFunctionBlock;
                return instance == null ? null : CurrentProject.SoftwareConfiguration.Pous.FirstOrDefault(p => string.Equals(p.Name, instance.UserDefineFunctionPouName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public bool GoToUdfbDefinitionFromLadderCommandCanExecute()
        {
            return SelectedUdfbDefinition != null;
        }

        /// <summary>Opens the POU defining the user function block instance selected in the ladder.</summary>
        public void GoToUdfbDefinitionFromLadderCommandExecute()
        {
            var pou = SelectedUdfbDefinition;
            if (pou != null)
            {
                OpenPou(pou);
            }
        }
    }
}
