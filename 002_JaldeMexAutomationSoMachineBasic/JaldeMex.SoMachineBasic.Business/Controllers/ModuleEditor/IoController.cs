using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The analog channels of a device: its inputs for the input views, its outputs for the
    /// output views.
    /// </summary>
    public class IoController : ChannelListController<AnalogChannelViewModel>
    {
        public IoController(DeviceObject selectedDevice, ConfigurationViewType currentViewType)
            : base(selectedDevice, Channels(selectedDevice, currentViewType))
        {
            CurrentViewType = currentViewType;
        }

        public ConfigurationViewType CurrentViewType { get; private set; }

        /// <summary>
        /// The device whose analog channels are edited (the same as Source).
        /// </summary>
        public DeviceObject DeviceSource
        {
            get { return Source; }
        }

        /// <summary>
        /// TM2 modules filter their analog inputs by a level rather than a time, and the filter
        /// column says so.
        /// </summary>
        public bool IsFilterLevelHeader
        {
            get { return CatalogHelper.IsTM2(CatalogueService.Default.GetCatalogueItem(DeviceSource.Reference)); }
        }

        public AnalogChannelViewModel SelectedItem
        {
            get { return SelectedDataObjectVm; }
            set { SelectedDataObjectVm = value; }
        }

        private static IEnumerable<AnalogChannelViewModel> Channels(DeviceObject device, ConfigurationViewType viewType)
        {
            bool outputs = viewType == ConfigurationViewType.CpuAnalogOutputs || viewType == ConfigurationViewType.ExpAnalogOutputs || viewType == ConfigurationViewType.AnalogOutput;
            IEnumerable<IoObject> channels = outputs ? device.AnalogOutputs.Cast<IoObject>() : device.AnalogInputs;
            return channels.Select(c => new AnalogChannelViewModel(c));
        }
    }
}
