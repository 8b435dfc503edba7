using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramDataOpenAssistantEvent : Microsoft.Practices.Prism.Events.CompositePresentationEvent<ProgramDataOpenAssistantEventArgs>
    { }

    /// <summary>
    /// ProgramDataOpenAssistantEvent event args
    /// </summary>
    public class ProgramDataOpenAssistantEventArgs
    {
        /// <summary>
        /// Readonly, so the view model reference is fixed once the args are built.
        /// </summary>
        private readonly IDataConfigurationViewModel _dataConfigurationViewModel;

        /// <summary>
        /// Gets the data configuration view model.
        /// </summary>
        /// <value>
        /// The data configuration view model.
        /// </value>
        public IDataConfigurationViewModel DataConfigurationViewModel
        {
            get
            {
                return _dataConfigurationViewModel;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramDataOpenAssistantEventArgs"/> class.
        /// </summary>
        /// <param name="dataConfigurationViewModel">The data configuration view model.</param>
        public ProgramDataOpenAssistantEventArgs(IDataConfigurationViewModel dataConfigurationViewModel)
        {
            // A null view model is accepted; subscribers must check for it.
            this._dataConfigurationViewModel = dataConfigurationViewModel;
        }
    }
}
