using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Base of the module controllers: the view they drive, the application context and change
    /// notification for the presenters bound to them.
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

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
