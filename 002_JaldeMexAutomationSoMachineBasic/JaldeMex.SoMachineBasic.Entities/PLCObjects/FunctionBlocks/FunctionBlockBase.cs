/*
 * Holds the state that every numbered block shares: element type, index, address, type id and its
 * ordered parameters. The constructor subscribes the block to each parameter's change events, so a
 * parameter change is raised again on the block under the same property name. The
 * ICustomTypeDescriptor members add one read-only property per parameter id to the block's normal
 * properties, which lets a view bind to a parameter by its id. Everything else is passed to
 * TypeDescriptor's default handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A numbered function block instance (%READ_VAR0, ...) with its parameters; to a view's
    /// binding each parameter is also a property of the block named after its id, which changes
    /// when the parameter does (its online value read).
    /// </summary>
    public abstract class FunctionBlockBase : BasePlcObject, IFunctionBlock, ICustomTypeDescriptor, IFunctionBlockMonitorable
    {
        /// <summary>
        /// Derived blocks pass their parameters in display order, and that order is kept in
        /// Parameters.
        /// </summary>
        protected FunctionBlockBase(ProgramElementTypes programElementType, string addressPrefix, int index, params FunctionBlockParameter[] parameters)
        {
            ProgramElementType = programElementType;
            Index = index;
            // Prefix "%READ_VAR" with index 2 gives "%READ_VAR2".
            Address = addressPrefix + index;
            // "%READ_VAR" gives "READ_VAR", the same for every instance of the type.
            FbTypeId = addressPrefix.TrimStart('%');
            // The list holds the same parameter objects that were passed in, so later changes to
            // their values show through the block.
            Parameters = parameters.Cast<IFunctionBlockElement>().ToList();
            foreach (var parameter in parameters)
            {
                // Raises the parameter's property name on the block itself, so a view bound to the
                // block hears about changes made to one of its parameters.
                parameter.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
            }
            // InTopMargin keeps its default of 0.
            OutTopMargin = 10;
        }

        public ProgramElementTypes ProgramElementType { get; private set; }

        public bool IsEditableOnline
        {
            // True as soon as one parameter is ReadAndWrite online. It is false when every
            // parameter is ReadOnly or when there are no parameters.
            get { return Parameters.OfType<IFunctionBlockParameterElement>().Any(p => p.OnlineAccessRight == AccessRight.ReadAndWrite); }
        }

        public IList<IFunctionBlockElement> Parameters { get; private set; }

        public string FbTypeId { get; private set; }

        public int InTopMargin { get; set; }

        public int OutTopMargin { get; set; }

        /// <summary>The elements read online: the parameters.</summary>
        public IEnumerable<IFunctionBlockElement> GetMonitorableElements()
        {
            // Returns the live list, not a copy.
            return Parameters;
        }

        public FunctionBlockParameter GetParameter(string id)
        {
            // Matches the id exactly and case-sensitively, and returns the first match. Gives null
            // when no parameter has that id.
            return Parameters.OfType<FunctionBlockParameter>().FirstOrDefault(p => p.Id == id);
        }

        public override bool IsObjectByDefault()
        {
            // object.Equals compares boxed values by value, so a stored 100 equals a default of
            // 100. A block with no parameters depends only on the base check.
            return base.IsObjectByDefault() && Parameters.OfType<FunctionBlockParameter>().All(p => Equals(p.Value, p.DefaultValue));
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // Passing true skips this custom descriptor, so the call does not come back into this
            // method. It yields the ordinary properties, and one descriptor per parameter is
            // appended after them.
            var properties = TypeDescriptor.GetProperties(this, attributes, true).Cast<PropertyDescriptor>()
                .Concat(Parameters.OfType<FunctionBlockParameter>().Select(p => new FunctionBlockParameterDescriptor(p.Id)));
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // A null filter asks for every property.
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        /// <summary>
        /// Each remaining member uses the same true flag to get the default reflection-based answer
        /// without recursing into this descriptor.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// The parameter descriptors read their values from the block itself, so the block owns
        /// every property.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
