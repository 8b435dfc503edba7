/*
 * Shows one instruction-list line as a row of coloured TextBlocks, one per token. Setting SourceIL
 * fires the property callback, which runs UpdateBlocks. UpdateBlocks raises the bubbling
 * NewSourceIl event, empties LayoutPanel and refills it from ParseIL. ParseIL splits the line on
 * '!' and picks each token's brush by checking operator sets from IInstructionValidatorManager,
 * immediate-value tests, and the symbols held by ISoMachineBasicContext. ServiceLocator resolves
 * both services again on every check. Every instance shares the brushes, which the static
 * constructor builds once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
    /// <summary>
    /// Interaction logic for ILLineDisplay.xaml
    /// </summary>
    public partial class ILLineDisplay : UserControl
    {
        /// <summary>
        /// Bubbling routed event raised at the start of every UpdateBlocks, before the panel is
        /// rebuilt, so ancestor elements learn that the shown line changed.
        /// </summary>
        public static readonly RoutedEvent NewSourceIlEvent = EventManager.RegisterRoutedEvent(
                 "NewSourceIl", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ILLineDisplay));
        public event RoutedEventHandler NewSourceIl
        {
            add { AddHandler(NewSourceIlEvent, value); }
            remove { RemoveHandler(NewSourceIlEvent, value); }
        }

        /// <summary>
        /// Default value is null; WPF invokes the callback only when the stored value actually
        /// changes, so assigning the same string twice does not rebuild the blocks.
        /// </summary>
        public static readonly DependencyProperty SourceILProperty = DependencyProperty.Register(
            "SourceIL", typeof(string), typeof(ILLineDisplay),
            new UIPropertyMetadata
                (
                    null,
                    new PropertyChangedCallback((s, e) =>
                    {
                        ((ILLineDisplay)s).UpdateBlocks();
                    })
                ));

        /// <summary>
        /// Parses each hex colour string once, so all instances share the same brush objects;
        /// OperandBrush and DefaultBrush get the same colour but remain separate objects.
        /// </summary>
        static ILLineDisplay()
        {
            FunctionOperatorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#4FA600");
            OperatorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#0033FF");
            ImmediateBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF8000");
            SymbolBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF0000");
            OperandBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
            DefaultBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
        }

        public ILLineDisplay()
        {
            InitializeComponent();
        }

        private static Brush FunctionOperatorBrush { get; set; }

        private static Brush OperatorBrush { get; set; }

        private static Brush ImmediateBrush { get; set; }

        private static Brush SymbolBrush { get; set; }

        private static Brush OperandBrush { get; set; }

        private static Brush DefaultBrush { get; set; }

        public string SourceIL
        {
            get { return (string)GetValue(SourceILProperty); }
            set { SetValue(SourceILProperty, value); }
        }

        /// <summary>
        /// The text with every '!' separator removed by the lambda passed to ApplyActionOnString,
        /// e.g. "LD!%I0.0" becomes "LD%I0.0".
        /// </summary>
        public string SourceILWithoutSeparators
        {
            get
            {
                return SourceIL.ApplyActionOnString(s => s.Replace("!", string.Empty));
            }
        }

        /// <summary>
        /// Raises the event first, then clears the old TextBlocks, so handlers run while the
        /// previous blocks are still shown; the new TextBlocks follow ParseIL's token order.
        /// </summary>
        private void UpdateBlocks()
        {
            this.RaiseEvent(new RoutedEventArgs(NewSourceIlEvent));
            LayoutPanel.Children.Clear();

            var blocks = ParseIL(SourceIL);
            foreach (var block in blocks)
            {
                LayoutPanel.Children.Add(new TextBlock { Text = block.Item1, Foreground = block.Item2 });
            }
        }

        /// <summary>
        /// The line is first passed through ConvertTwoCharsIntoGuid(false), and trimming and
        /// splitting work on its Instruction. Each token is then mapped back through
        /// ConvertedExpression.ConvertBackTwoCharsIntoGuid, so the text shown and tested is the
        /// mapped-back form.
        /// </summary>
        private List<Tuple<string, Brush>> ParseIL(string il)
        {
            var converted = il.ConvertTwoCharsIntoGuid(false);
            var trimedIl = converted.Instruction.Trim();
            var result = new List<Tuple<string, Brush>>();
            // '!' separates tokens; RemoveEmptyEntries drops the empty pieces that doubled or edge
            // separators would produce, e.g. "!LD!!X!" yields two tokens, "LD" and "X".
            if (trimedIl.Contains('!'))
            {
                var instructions = trimedIl.Split(new[] { '!' }, StringSplitOptions.RemoveEmptyEntries);
                var convertedInstructions = converted.ConvertedExpression.ConvertBackTwoCharsIntoGuid(instructions);

                // The first token tests OtherOperators before FunctionOperators, and later tokens
                // test them in the reverse order. This matters only for a token found in both
                // sets: it gets OperatorBrush in first position and FunctionOperatorBrush
                // elsewhere.
                for (var index = 0; index < convertedInstructions.Count(); index++)
                {
                    var instruction = convertedInstructions[index];
                    //specific handling
                    if (index == 0)
                    {
                        // Matching uses the trimmed, invariant upper-case token, so "ld " matches
                        // "LD", while the block keeps the original untrimmed text.
                        if (ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().OtherOperators.Contains(instruction.Trim().ToUpper(CultureInfo.InvariantCulture)))
                        {
                            result.Add(new Tuple<string, Brush>(instruction, OperatorBrush));
                            continue;
                        }
                        if (ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().FunctionOperators.Contains(instruction.Trim().ToUpper(CultureInfo.InvariantCulture)))
                        {
                            result.Add(new Tuple<string, Brush>(instruction, FunctionOperatorBrush));
                            continue;
                        }
                    }
                    else
                    {
                        if (ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().FunctionOperators.Contains(instruction.Trim().ToUpper(CultureInfo.InvariantCulture)))
                        {
                            result.Add(new Tuple<string, Brush>(instruction, FunctionOperatorBrush));
                            continue;
                        }
                        if (ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().OtherOperators.Contains(instruction.Trim().ToUpper(CultureInfo.InvariantCulture)))
                        {
                            result.Add(new Tuple<string, Brush>(instruction, OperatorBrush));
                            continue;
                        }
                    }

                    // Tokens that are not operators are first tested as immediate values, so a
                    // token that is both a literal and a known symbol is shown with
                    // ImmediateBrush; symbol lookup uses the trimmed upper-case form, and anything
                    // left over gets OperandBrush.
                    if (instruction.IsNumeric(NumberStyles.Float)
                        || instruction.IsBool()
                        || instruction.IsHexadecimal()
                        || instruction.IsStrings())
                    {
                        result.Add(new Tuple<string, Brush>(instruction, ImmediateBrush));
                    }
                    else if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().PlcObjects.ContainsSymbol(instruction.Trim().ToUpper(CultureInfo.InvariantCulture)))
                    {
                        result.Add(new Tuple<string, Brush>(instruction, SymbolBrush));
                    }
                    else
                    {
                        result.Add(new Tuple<string, Brush>(instruction, OperandBrush));
                    }
                }
            }
            else if (ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().SingleOperators.Contains(trimedIl.ToUpper(CultureInfo.InvariantCulture)))
            {
                result.Add(new Tuple<string, Brush>(converted.ConvertedExpression.ConvertBackTwoCharsIntoGuid(trimedIl), OperatorBrush));
            }
            else
            {
                // Any other separator-free line, including an empty one, produces a single block
                // with DefaultBrush.
                result.Add(new Tuple<string, Brush>(converted.ConvertedExpression.ConvertBackTwoCharsIntoGuid(trimedIl), DefaultBrush));
            }

            return result;
        }
    }
}
