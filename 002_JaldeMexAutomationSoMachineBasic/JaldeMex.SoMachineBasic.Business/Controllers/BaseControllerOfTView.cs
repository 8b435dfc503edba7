using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Base of the module controllers: the view they drive, the application context, change
    /// notification for the presenters bound to them and the loading of a project into the
    /// current project (ProjectDescriptor.Load).
    /// </summary>
    public class BaseController<TView> : INotifyPropertyChanged where TView : class
    {
        public BaseController()
            : this(SoMachineBasicContext.Instance)
        {
        }

        public BaseController(ISoMachineBasicContext context)
        {
            Context = context;
            if (CurrentProject == null)
            {
                return;
            }
            CurrentProject.NewProjectLoading += OnCurrentProjectLoading;
            CurrentProject.NewProjectLoaded += OnCurrentProjectLoaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TView AttachedView { get; set; }

        public ISoMachineBasicContext Context { get; private set; }

        public IApplicationContext ApplicationContext
        {
            get { return Context.ApplicationContext; }
        }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        protected virtual void OnCurrentProjectLoading(object sender, ProjectLoadedEventArgs args)
        {
        }

        protected virtual void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            RaisePropertyChanged("CurrentProject");
        }

        /// <summary>
        /// A project reloaded into the current project; args.GoCpuView sends the hardware view
        /// back to the controller.
        /// </summary>
        protected virtual void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
        {
            RaisePropertyChanged("CurrentProject");
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Stops following the project loading events.
        /// </summary>
        public virtual void Dispose()
        {
            if (CurrentProject == null)
            {
                return;
            }
            CurrentProject.NewProjectLoading -= OnCurrentProjectLoading;
            CurrentProject.NewProjectLoaded -= OnCurrentProjectLoaded;
        }
    }
}
