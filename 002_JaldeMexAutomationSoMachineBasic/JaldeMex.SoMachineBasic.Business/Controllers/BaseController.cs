using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Base of the controllers (presenters): the attached view, property change notification and
    /// the loading of a project into the current project.
    /// </summary>
    public class BaseController<TView> : INotifyPropertyChanged where TView : class
    {
        public BaseController()
        {
            CurrentProject.NewProjectLoading += (s, e) => OnCurrentProjectLoading(s, e);
            CurrentProject.NewProjectLoaded += (s, e) => OnCurrentProjectLoaded(s, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TView AttachedView { get; set; }

        public ProjectDescriptor CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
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
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
