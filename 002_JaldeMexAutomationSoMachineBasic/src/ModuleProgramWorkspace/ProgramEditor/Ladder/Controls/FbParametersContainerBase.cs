/*
 * Two-row grid used as a function block's parameter container. Row 0 holds a vertical panel of IN
 * parameters, offset from the top by inMargin, and row 1 holds OUT parameters, offset by
 * outMargin. AddParameter sends each element to the panel matching its OfflineAccessRight. The
 * first element of each kind also creates a bold "IN" or "OUT" label in that row. Elements with
 * any other access right are silently ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FbParametersContainerBase : Grid, IFbParametersContainer
    {
        /// <summary>
        /// Holds the OUT parameters in row 1.
        /// </summary>
        private StackPanel stkReadParamsPanel;
        /// <summary>
        /// Holds the IN parameters in row 0.
        /// </summary>
        private StackPanel stkReadWriteParamsPanel;

        /// <summary>
        /// Kept so the labels made later by CreateFbAccessTypeTextBlock get the same top offset as
        /// their panels.
        /// </summary>
        private int _inMargin;
        private int _outMargin;

        public FbParametersContainerBase(int inMargin, int outMargin)
        {
            #region Add elements to main container of FB parameters

            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            this.stkReadWriteParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, inMargin, 0, 0)
            };
            Grid.SetRow(this.stkReadWriteParamsPanel, 0);
            this.Children.Add(this.stkReadWriteParamsPanel);

            this.stkReadParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, outMargin, 0, 0)
            };
            Grid.SetRow(this.stkReadParamsPanel, 1);

            this.Children.Add(this.stkReadParamsPanel);

            #endregion

            _inMargin = inMargin;
            _outMargin = outMargin;
        }


        /// <summary>
        /// The label's top margin equals its panel's, so it lines up with the first parameter; e.g.
        /// inMargin 8 puts both the IN panel and "IN" 8 units below row 0's top. The negative left
        /// margins, -15 for IN and -25 for OUT, push the label left of the grid's edge.
        /// </summary>
        private void CreateFbAccessTypeTextBlock(AccessRight access)
        {
            System.Windows.Controls.TextBlock txbFbAccessType = new System.Windows.Controls.TextBlock
            {
                Name = (access == AccessRight.IN) ? "txbFbInput" : "txbFbOutput",
                Text = (access == AccessRight.IN) ? "IN" : "OUT",
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                FontWeight = FontWeights.Bold,
                FontSize = 10,
                FontStyle = FontStyles.Italic,
                Foreground = Brushes.DimGray,
                Margin = new Thickness((access == AccessRight.IN) ? -15 : -25, (access == AccessRight.IN) ? _inMargin : _outMargin, 0, 0)
            };

            Grid.SetRow(txbFbAccessType, (access == AccessRight.IN) ? 0 : 1);
            this.Children.Add(txbFbAccessType);
        }

        public FrameworkElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null element. Labels are found by name through the
        /// logical tree, so each one is created only once, however many parameters of that kind are
        /// added.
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
                    CreateFbAccessTypeTextBlock(AccessRight.IN);
                }
                this.stkReadWriteParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
            else if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.OUT)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbOutput") == null)
                {
                    CreateFbAccessTypeTextBlock(AccessRight.OUT);
                }
                this.stkReadParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
        }
    }
}
