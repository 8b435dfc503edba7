using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Dialog
{
    /// <summary>
    /// The content of the question asking which address a symbol names: a notice and the list of
    /// the addresses offered, one of which must be chosen (or typed).
    /// </summary>
    public class ChooseDescriptorDialogContent : UserControl
    {
        private readonly List<string> _availableDescriptors;
        private readonly ComboBox _descriptors;

        public ChooseDescriptorDialogContent(string noticeText, IEnumerable<string> availableDescriptors)
        {
            _availableDescriptors = (availableDescriptors ?? Enumerable.Empty<string>()).ToList();
            _descriptors = new ComboBox { IsEditable = true, ItemsSource = _availableDescriptors, Margin = new Thickness(0, 6, 0, 0) };
            _descriptors.SelectedItem = _availableDescriptors.FirstOrDefault();
            var panel = new StackPanel { Margin = new Thickness(6) };
            panel.Children.Add(new TextBlock { Text = noticeText, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(_descriptors);
            Content = panel;
        }

        /// <summary>The address chosen or typed.</summary>
        public string SelectedDescriptor
        {
            get { return (_descriptors.Text ?? string.Empty).Trim(); }
        }

        /// <summary>True when the address is one of those offered (case ignored).</summary>
        public bool IsDescriptorValid
        {
            get { return _availableDescriptors.Any(d => string.Equals(d, SelectedDescriptor, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
