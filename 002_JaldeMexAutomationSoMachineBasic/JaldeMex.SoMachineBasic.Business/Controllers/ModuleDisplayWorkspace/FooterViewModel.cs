/*
 * Builds the footer strip of a page as an element 8 units high, at the given top and width. It
 * holds four button captions, R1 to R4. Each caption is a ButtonTextProperty tagged with its owner
 * and starting empty, and each is passed to a ContentBoxViewModel. The captions are exposed both
 * as properties and through those boxes.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The strip of the four function buttons R1 to R4 at the bottom of a page.
    /// </summary>
    public class FooterViewModel : DisplayGraphicsBaseViewModel
    {
        /// <summary>
        /// These are public fields, set once in the constructor.
        /// </summary>
        public ContentBoxViewModel _r1ButtonViewModel;
        public ContentBoxViewModel _r2ButtonViewModel;
        public ContentBoxViewModel _r3ButtonViewModel;
        public ContentBoxViewModel _r4ButtonViewModel;

        public FooterViewModel(int top, int width)
            : base(ToolsType.Footer)
        {
            Top = top;
            Width = width;
            // The height is fixed at 8 whatever width is given.
            Height = 8;
            R1TextProperty = new ButtonTextProperty(ApplicationOwnerType.R1, string.Empty);
            R2TextProperty = new ButtonTextProperty(ApplicationOwnerType.R2, string.Empty);
            R3TextProperty = new ButtonTextProperty(ApplicationOwnerType.R3, string.Empty);
            R4TextProperty = new ButtonTextProperty(ApplicationOwnerType.R4, string.Empty);
            // The properties are created first because each box is built from its property.
            _r1ButtonViewModel = new ContentBoxViewModel(R1TextProperty);
            _r2ButtonViewModel = new ContentBoxViewModel(R2TextProperty);
            _r3ButtonViewModel = new ContentBoxViewModel(R3TextProperty);
            _r4ButtonViewModel = new ContentBoxViewModel(R4TextProperty);
        }

        public ButtonTextProperty R1TextProperty { get; private set; }

        public ButtonTextProperty R2TextProperty { get; private set; }

        public ButtonTextProperty R3TextProperty { get; private set; }

        public ButtonTextProperty R4TextProperty { get; private set; }
    }
}
