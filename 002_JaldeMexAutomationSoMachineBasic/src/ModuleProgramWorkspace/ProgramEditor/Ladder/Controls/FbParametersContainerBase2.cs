/*
 * Four-row parameter container for function blocks: row 0 is the IN header, row 1 the IN
 * parameters, row 2 the OUT header, row 3 the OUT parameters. A header is an italic "IN" or "OUT"
 * label followed by a gray line. AddParameter creates a header only when the first parameter of
 * its kind arrives. Every row is Auto-sized, so a row with nothing in it takes no height. Unlike
 * FbParametersContainerBase it takes no margin arguments; both parameter panels are indented 5
 * units.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FbParametersContainerBase2 : Grid, IFbParametersContainer
    {
        /// <summary>
        /// Holds the OUT parameters in row 3.
        /// </summary>
        private StackPanel stkReadParamsPanel;
        /// <summary>
        /// Holds the IN parameters in row 1.
        /// </summary>
        private StackPanel stkReadWriteParamsPanel;

        public FbParametersContainerBase2()
        {

            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            this.stkReadWriteParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(this.stkReadWriteParamsPanel, 1);
            this.Children.Add(this.stkReadWriteParamsPanel);

            this.stkReadParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(this.stkReadParamsPanel, 3);

            this.Children.Add(this.stkReadParamsPanel);
        }

        /// <summary>
        /// Builds the horizontal header strip and places it in row 0 for IN or row 2 for OUT,
        /// directly above the matching parameter panel.
        /// </summary>
        private void CreateFbAccessTypePanel(AccessRight access)
        {
            StackPanel fbAccessTypePanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, 0, 0, 0)
            };

            // The Name lets AddParameter find this label through LogicalTreeHelper, even though it
            // is nested inside the header StackPanel.
            System.Windows.Controls.TextBlock txbFbAccessType = new System.Windows.Controls.TextBlock
            {
                Name = (access == AccessRight.IN) ? "txbFbInput" : "txbFbOutput",
                Text = (access == AccessRight.IN) ? "IN" : "OUT",
                FontWeight = FontWeights.Bold,
                FontSize = 10,
                FontStyle = FontStyles.Italic,
                Foreground = Brushes.DimGray
            };
            fbAccessTypePanel.Children.Add(txbFbAccessType);

            // Y1 and Y2 stay at zero, so this is a horizontal segment 10 units after the label;
            // the X2 of 100 sets its length before Stretch.Fill scales it.
            Line grayLine = new Line
            {
                Stroke = Brushes.DimGray,
                StrokeThickness = 1,
                X2 = 100,
                Margin = new Thickness(10, 0, 0, 0),
                Stretch = Stretch.Fill,
                SnapsToDevicePixels = true,
            };
            fbAccessTypePanel.Children.Add(grayLine);

            Grid.SetRow(fbAccessTypePanel, (access == AccessRight.IN) ? 0 : 2);
            this.Children.Add(fbAccessTypePanel);
        }

        public FrameworkElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Throws ArgumentNullException for null. The IN and OUT branches each create their header
        /// once and then add the element. Elements whose access right is neither IN nor OUT are
        /// dropped without a header.
        /// </summary>
        public void AddParameter(IFbParameterUIElement fbParameterElement)
        {
            if (fbParameterElement == null)
            {
                throw new ArgumentNullException("fbParameterElement");
            }

            if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.IN)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbInput") == null)
                {
                    CreateFbAccessTypePanel(AccessRight.IN);
                }
                this.stkReadWriteParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
            else if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.OUT)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbOutput") == null)
                {
                    CreateFbAccessTypePanel(AccessRight.OUT);
                }
                this.stkReadParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
        }
    }
}
