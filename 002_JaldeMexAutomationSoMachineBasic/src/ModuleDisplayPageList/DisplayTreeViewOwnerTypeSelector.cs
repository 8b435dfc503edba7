/*
 * Chooses which WPF data template draws each tree item in the display page list, based on the
 * owner type of the item's view model. WPF calls SelectTemplate for each item, and the templates
 * are supplied through the public properties, usually from XAML.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;

    public class DisplayTreeViewOwnerTypeSelector : DataTemplateSelector
    {
        #region Public Members

        public System.Windows.DataTemplate EditableTextBlockTemplate { get; set; }

        public System.Windows.DataTemplate LabelAndEditableTextBlockTemplate { get; set; }

        public System.Windows.DataTemplate UserLabelLanguageTreeViewItemTemplate { get; set; }

        public System.Windows.DataTemplate ButtonTreeViewItemTemplate { get; set; }

        public static DisplayPageListPresenter Presenter { get; set; }
        #endregion
        #region Override Methods 
        
        public override System.Windows.DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var selectedItem=item as DisplayTreeItemViewModel;

            // The cast above gives null for any other item type, so this check keeps the switch
            // from dereferencing null.
            if (item is DisplayTreeItemViewModel)
            {
                switch (selectedItem.Type)
                {
                    // All three private and add-on setting pages share the button template.
                    case ApplicationOwnerType.ComPrivateSettingPage:
                    case ApplicationOwnerType.EthPrivateSettingPage:
                    case ApplicationOwnerType.AddOnModulesSettingPage:
                        return ButtonTreeViewItemTemplate;
                    case ApplicationOwnerType.NavigationStuffPage:
                        return UserLabelLanguageTreeViewItemTemplate;
                    // Every other owner type falls back to the plain editable text template.
                    default:
                        return EditableTextBlockTemplate;
                }
            }
            // Items that are not tree item view models get the base selector's result, which is
            // null unless a derived base changes it.
            return base.SelectTemplate(item, container);
        }

        #endregion
    }

}
