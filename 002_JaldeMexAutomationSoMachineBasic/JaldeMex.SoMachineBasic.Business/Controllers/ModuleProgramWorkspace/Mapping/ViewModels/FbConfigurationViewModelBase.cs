using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a parameterised function block: each parameter is a property of the
    /// derived view model named after it, checked against the parameter's range or allowed values.
    /// </summary>
    public abstract class FbConfigurationViewModelBase : DataConfigurationViewModelBase<BasePlcObject>
    {
        protected FbConfigurationViewModelBase(IFunctionBlock functionBlock)
            : base((BasePlcObject)functionBlock)
        {
            AssociatedFunctionBlock = functionBlock;
        }

        public IFunctionBlock AssociatedFunctionBlock { get; private set; }

        public override bool IsEditableOnline
        {
            get { return AssociatedFunctionBlock.IsEditableOnline; }
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected T GetValue<T>(string parameterId)
        {
            return Get(parameterId, (T)Parameter(parameterId).Value);
        }

        protected void SetValue<T>(string parameterId, T value)
        {
            Set(parameterId, value, (T)Parameter(parameterId).Value);
        }

        /// <summary>
        /// The value of a parameter that not every kind of block sharing this view model has: the
        /// type's default for a block without it.
        /// </summary>
        protected T GetValueOrDefault<T>(string parameterId)
        {
            return Parameters().Any(p => p.Id == parameterId) ? GetValue<T>(parameterId) : default(T);
        }

        /// <summary>
        /// Sets a parameter that not every kind of block sharing this view model has; nothing is
        /// set on a block without it.
        /// </summary>
        protected void SetValueIfAny<T>(string parameterId, T value)
        {
            if (Parameters().Any(p => p.Id == parameterId))
            {
                SetValue(parameterId, value);
            }
        }

        protected override string Validate(string propertyName)
        {
            return Parameters()
                .Where(p => propertyName == string.Empty || p.ValuePropertyName == propertyName)
                .Select(p => p.Check(Get(p.Id, p.Value)))
                .FirstOrDefault(error => error != null);
        }

        protected override void Store()
        {
            base.Store();
            foreach (var parameter in Parameters())
            {
                parameter.Value = Get(parameter.Id, parameter.Value);
            }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<BasePlcObject> source)
        {
            var other = (FbConfigurationViewModelBase)source;
            foreach (var parameter in Parameters())
            {
                var value = other.Get(parameter.Id, other.Parameter(parameter.Id).Value);
                Set(parameter.Id, value, parameter.Value);
            }
        }

        private IFunctionBlockParameterElement[] Parameters()
        {
            return AssociatedFunctionBlock.Parameters.OfType<IFunctionBlockParameterElement>().ToArray();
        }

        private IFunctionBlockParameterElement Parameter(string id)
        {
            return Parameters().First(p => p.Id == id);
        }
    }
}
