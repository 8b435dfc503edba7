using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// The parameters of a function block, shown inside the block of the rung by the view that
    /// the best matching factory builds for it.
    /// </summary>
    public partial class FunctionBlockProperties : UserControl
    {
        public static readonly DependencyProperty BaseObjectProperty = DependencyProperty.Register("BaseObject", typeof(BasePlcObject), typeof(FunctionBlockProperties),
            new UIPropertyMetadata(null, (d, e) => ((FunctionBlockProperties)d).ShowView(e.NewValue as IFunctionBlock)));

        public FunctionBlockProperties()
        {
            InitializeComponent();
        }

        public BasePlcObject BaseObject
        {
            get { return (BasePlcObject)GetValue(BaseObjectProperty); }
            set { SetValue(BaseObjectProperty, value); }
        }

        /// <summary>The view shown, or null when the object is no function block.</summary>
        public IFunctionBlockView View { get; private set; }

        private void ShowView(IFunctionBlock functionBlock)
        {
            viewsGrid.Children.Clear();
            IFunctionBlockViewFactory factory = FunctionBlockViewManager.Instance.GetBestFactory(functionBlock as BasePlcObject);
            View = factory == null ? null : factory.CreatePropertiesView(functionBlock);
            if (View != null)
            {
                viewsGrid.Children.Add(View.View);
            }
        }
    }
}
