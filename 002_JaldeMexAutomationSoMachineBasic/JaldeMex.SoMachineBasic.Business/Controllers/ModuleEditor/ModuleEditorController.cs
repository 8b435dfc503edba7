namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The configuration editor: the panel it shows and the view it asks the user through.
    /// </summary>
    public class ModuleEditorController : BaseController<IModuleEditorView>
    {
        private ConfigurationViewType _currentConfigurationType;

        public ConfigurationViewType CurrentConfigurationType
        {
            get { return _currentConfigurationType; }
            set
            {
                if (_currentConfigurationType != value)
                {
                    _currentConfigurationType = value;
                    RaisePropertyChanged("CurrentConfigurationType");
                }
            }
        }
    }
}
