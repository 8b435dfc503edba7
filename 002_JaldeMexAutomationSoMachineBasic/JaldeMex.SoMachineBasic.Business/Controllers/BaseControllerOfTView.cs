using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Base of the module controllers: the view they drive, the application context, change
    /// notification for the presenters bound to them and the loading of a project into the
    /// current project.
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
            CurrentProject.NewProjectLoading += (s, e) => OnCurrentProjectLoading(s, e);
            CurrentProject.NewProjectLoaded += (s, e) => OnCurrentProjectLoaded(s, e);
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
        }

        protected void RaisePropertyChanged(string propertyName)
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
    }
}
