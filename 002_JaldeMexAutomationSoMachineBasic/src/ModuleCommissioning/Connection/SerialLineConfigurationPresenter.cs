/*
 * Adds bindable apply-all and cancel-all commands on top of SerialLineConfigurationController. The
 * commands run the execute and can-execute methods the base class supplies for the modem CPU view
 * model passed to the constructor.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
	public class SerialLineConfigurationPresenter : SerialLineConfigurationController
	{
		#region Fields

		private RelayCommand _applyAllCommand;
		private RelayCommand _cancelAllCommand;

		#endregion Fields

		#region Constructors

		public SerialLineConfigurationPresenter(ModemCpuViewModel modemCpuViewModel)
			: base(modemCpuViewModel)
		{
		}

		#endregion Constructors

		#region Commands

		public ICommand ApplyAllCommand
		{
			get
			{
				// Each command is created on first access and then cached, so repeated reads
				// return the same instance.
				return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(
					ApplyAllCommandExcecute,
					ApplyAllCommandCanExcecute));
			}
		}

		public ICommand CancelAllCommand
		{
			get
			{
				return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(
					CancelAllCommandExecute,
					CancelAllCommandCanExcecute));
			}
		}

		#endregion
	}
}
