using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A parameter of a function block seen as a read-only property of the block named after its
    /// id, so that a view binds "Link.Value" on a communication block.
    /// </summary>
    public class FunctionBlockParameterDescriptor : PropertyDescriptor
    {
        public FunctionBlockParameterDescriptor(string id)
            : base(id, null)
        {
        }

        public override Type ComponentType
        {
            get { return typeof(FunctionBlockBase); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return typeof(FunctionBlockParameter); }
        }

        public override object GetValue(object component)
        {
            var block = component as FunctionBlockBase;
            return block == null ? null : block.GetParameter(Name);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
            throw new NotSupportedException();
        }

        public override void SetValue(object component, object value)
        {
            throw new NotSupportedException();
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
