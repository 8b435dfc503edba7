/*
 * Builds a horizontal panel holding one text block that shows a function block parameter as "Name:
 * value". The text is bound by element name to a "functionBlockProp" element and to the
 * DataContext of the nearest RungControl ancestor. ReportMode is read only inside Initialize, so
 * it must be set before that call. The two-argument Initialize stores the owning block, which
 * SetConverter reads when attaching a converter that depends on the block and the parameter.
 * Outside report mode a runtime parameter gets a five-part MultiBinding resolved by
 * ConfigOrRuntimeValueConverter; otherwise a single binding to the configured value is used.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;

    /// <summary>Base class for exposing FB static parameters to the IL program editor.</summary>
    internal class FbParameterUIElementBase : StackPanel, IFbParameterUIElement
    {
        /// <summary>
        /// The owning function block. Only the two-argument Initialize sets it, and SetConverter
        /// reads it for the converter lookup and the block type id.
        /// </summary>
        private IFunctionBlock functionBlock;

        /// <summary>Default ctor</summary>
        public FbParameterUIElementBase()
        {
        }

        /// <summary>Sets the converter for the given binding by using FbEnumToConverterConverter.</summary>
        private void SetConverter(Binding binding)
        {
            // The converter is chosen from the owning block and the parameter. When none applies,
            // the binding is left without a converter and passes the value through unchanged.
            IValueConverter converter = FbEnumToConverterConverter.Converter(this.functionBlock, this.FbParameter);
            if (converter != null)
            {
                binding.Converter = converter;
                // The converter receives a two-element array, in this order: the runtime type of
                // the parameter's default value and the block type id.
                binding.ConverterParameter = new object[]
                {
                    this.FbParameter.DefaultValue.GetType(),
                    this.functionBlock.FbTypeId
                };
            }
        }

        #region Implementation of IFbParameterUIElement

        /// <summary>Gets the parameter, that the element represents</summary>
        public IFunctionBlockParameterElement FbParameter { get; private set; }

        /// <summary>Gets the UI element</summary>
        public FrameworkElement UIElement { get { return this; } }

        /// <summary>Gets or sets whether report mode is enabled.</summary>
        public bool ReportMode { get; set; }

        /// <summary>Initialized the UI element; should be inherited by implementers of IFbParameterUIElement</summary>
        public void Initialize(IFunctionBlockParameterElement fbParameter)
        {
            if (fbParameter == null)
            {
                throw new ArgumentNullException("fbParameter");
            }

            // Stored before any binding is built, because SetConverter reads
            // FbParameter.DefaultValue.
            this.FbParameter = fbParameter;

            this.Orientation = Orientation.Horizontal;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            TextBlock tb = new TextBlock();
            // The style is found by a resource lookup up the element tree; if the key is missing,
            // FindResource throws rather than returning null.
            tb.Style = this.FindResource("tbkFbPropertyParamStyle") as Style;
            BindingBase bindingStringFormat = null;

            // Changing ReportMode after Initialize does not rebuild these bindings.
            if (!ReportMode && fbParameter.IsRuntime)
            {
                // The bindings are added in a fixed order: synchronisation flag, hexadecimal flag,
                // configured value, runtime value, connection flag. ConfigOrRuntimeValueConverter
                // receives its values in that order, so reordering the Add calls changes what each
                // index means.
                MultiBinding displayedValueBindingRunMode = new MultiBinding();
                displayedValueBindingRunMode.Converter = new ConfigOrRuntimeValueConverter();
                // controller IsSynchronized property
                displayedValueBindingRunMode.Bindings.Add(
                    new Binding
                    {
                        Path = new PropertyPath("DataContext.IsSynchronized"),
                        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RungControl), 1)
                    });
                // controller IsHexadecimal property
                displayedValueBindingRunMode.Bindings.Add(
                    new Binding
                    {
                        Path = new PropertyPath("DataContext.PouController.IsHexadecimal"),
                        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RungControl), 1)
                    });
                // fb parameter
                Binding configValueBinding = new Binding
                {
                    ElementName = "functionBlockProp",
                    Path = new PropertyPath(string.Format("BaseObject.{0}.Value", fbParameter.ValuePropertyName))
                };
                // The configured value and the runtime value get the same kind of converter, so
                // both are formatted alike.
                SetConverter(configValueBinding);
                displayedValueBindingRunMode.Bindings.Add(configValueBinding);
                Binding fbParameterRuntimeValueBinding = new Binding
                {
                    ElementName = "functionBlockProp",
                    Path = new PropertyPath(string.Format("BaseObject.{0}", fbParameter.RuntimeValuePropertyName))
                    // We need this, because if we have the value instance, on attribute changed, getter is not called.
                };
                SetConverter(fbParameterRuntimeValueBinding);
                displayedValueBindingRunMode.Bindings.Add(fbParameterRuntimeValueBinding);
                // controller IsConnected
                displayedValueBindingRunMode.Bindings.Add(
                   new Binding
                   {
                       Path = new PropertyPath("DataContext.ApplicationContext.IsConnected"),
                       RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RungControl), 1)
                   });

                bindingStringFormat = displayedValueBindingRunMode;
            }
            else
            {
                Binding displayedValueBindingConfigMode = new Binding
                {
                    ElementName = "functionBlockProp",
                    Path = new PropertyPath(string.Format("BaseObject.{0}.Value", fbParameter.ValuePropertyName))
                };
                SetConverter(displayedValueBindingConfigMode);
                bindingStringFormat = displayedValueBindingConfigMode;
            }

            // The doubled braces leave a literal {0} placeholder. For a parameter named Preset the
            // format becomes "Preset: {0}", which WPF fills with the single-binding or
            // multi-binding result.
            bindingStringFormat.StringFormat = string.Format("{0}: {{0}}", fbParameter.VisibleName);

            tb.SetBinding(TextBlock.TextProperty, bindingStringFormat);

            this.Children.Add(tb);
        }

        /// <summary>Initializes the UI element and sets the function block, to which the parameter belongs.</summary>
        public void Initialize(IFunctionBlockParameterElement fbParameter, IFunctionBlock owningFb)
        {
            // The owning block is checked and stored before delegating, so the converter lookups
            // inside the one-argument Initialize can use it.
            if (owningFb == null)
            {
                throw new ArgumentNullException("owningFb");
            }

            functionBlock = owningFb;
            this.Initialize(fbParameter);
        }

        #endregion
    }
}
