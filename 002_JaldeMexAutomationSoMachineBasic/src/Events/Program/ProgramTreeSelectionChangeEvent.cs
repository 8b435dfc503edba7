/*
 * Prism event describing a program tree selection: item type, section id, item and parent names, a
 * selected object key and whether to open an assistant. The same args type also feeds
 * ProgramWorkspaceViewChangedEvent, which keeps its own subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramTreeSelectionChangeEvent : CompositePresentationEvent<ProgramTreeSelectionChangeEventArgs>
    {

    }

    public class ProgramTreeSelectionChangeEventArgs : EventArgs
    {
        private ProgramTreeItemType _programTreeItemType;
        private string _treeItemName;
        private string _parentName;
        private string _selectedViewModelObject;
        private bool _openAssistant;
        public ProgramTreeItemType ProgramTreeItemType { get { return _programTreeItemType; }  set { _programTreeItemType = value; } }
        public string SectionId { get; set; }
        public string TreeItemName { get { return _treeItemName; } set { _treeItemName = value; } }
        public string ParentName { get { return _parentName; } set { _parentName = value; } }
        public string SelectedViewModelObject { get { return _selectedViewModelObject; } set { _selectedViewModelObject = value; } }
        public bool OpenAssistant { get { return _openAssistant; } set { _openAssistant = value; } }

        /// <summary>
        /// Defaults are None, empty strings and false rather than null, so subscribers can compare
        /// the string fields without null checks unless a publisher assigns null.
        /// </summary>
        public ProgramTreeSelectionChangeEventArgs()
		{
            _programTreeItemType = ProgramTreeItemType.None;
            _treeItemName = string.Empty;
            _parentName = string.Empty;
            _selectedViewModelObject = string.Empty;
            _openAssistant = false;
            SectionId = string.Empty;
		}
    }
    /// <summary>
    /// Prism looks events up by type, so this class gets its own subscriber list despite sharing
    /// the args type.
    /// </summary>
    public class ProgramWorkspaceViewChangedEvent : CompositePresentationEvent<ProgramTreeSelectionChangeEventArgs>
    {
    }
}
