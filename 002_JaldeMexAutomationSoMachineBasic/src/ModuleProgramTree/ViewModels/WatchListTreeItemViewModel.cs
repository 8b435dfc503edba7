using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// A watch list of the project under the watch lists node; its name follows the entity both ways.
    /// </summary>
    public class WatchListTreeItemViewModel : ProgramTreeItemViewModel
    {
        public WatchListTreeItemViewModel(ITreeNodeViewModel parent, WatchListEntity watchList)
            : base(parent, watchList.Name, ProgramTreeItemType.WatchList, "WatchList", true)
        {
            WatchList = watchList;
            Id = watchList.Id;
            WatchList.PropertyChanged += OnWatchListPropertyChanged;
        }

        public WatchListEntity WatchList { get; private set; }

        /// <summary>
        /// A name typed in the tree renames the watch list.
        /// </summary>
        protected override void OnNameChanged(string newName)
        {
            if (WatchList.Name != newName)
            {
                WatchList.Name = newName;
            }
        }

        private void OnWatchListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name" && Name != WatchList.Name)
            {
                Name = WatchList.Name;
            }
        }

        public override void UnsubscribeEvent()
        {
            WatchList.PropertyChanged -= OnWatchListPropertyChanged;
            base.UnsubscribeEvent();
        }
    }
}
