using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Base of the module controllers: the application context, the open project, property change
    /// notification and the project loading events.
    /// </summary>
    public abstract class BaseController : ViewModelBase
    {
        protected BaseController()
        {
            Context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            ProjectEvents.CurrentProjectLoading += OnCurrentProjectLoading;
            ProjectEvents.CurrentProjectLoaded += OnCurrentProjectLoaded;
            ProjectEvents.CurrentProjectReloaded += OnCurrentProjectReloaded;
        }

        public ISoMachineBasicContext Context { get; private set; }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected virtual void OnCurrentProjectLoading(object sender, ProjectLoadedEventArgs args)
        {
        }

        protected virtual void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            RaisePropertyChanged("CurrentProject");
        }

        protected virtual void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
        {
            RaisePropertyChanged("CurrentProject");
        }

        /// <summary>
        /// Stops following the project events.
        /// </summary>
        public virtual void Dispose()
        {
            ProjectEvents.CurrentProjectLoading -= OnCurrentProjectLoading;
            ProjectEvents.CurrentProjectLoaded -= OnCurrentProjectLoaded;
            ProjectEvents.CurrentProjectReloaded -= OnCurrentProjectReloaded;
        }
    }
}
