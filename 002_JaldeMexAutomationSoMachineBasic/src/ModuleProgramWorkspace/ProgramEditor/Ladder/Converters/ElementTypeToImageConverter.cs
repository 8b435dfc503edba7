/*
 * Maps a ladder program element type to the pack URI string of its diagram icon for one-way
 * binding. Contacts, coils, Grafcet coil ends, compare and operation blocks, end-of-section
 * markers and jumps each get an icon, and several related types share one. Statement types, types
 * with no case and values that are not a ProgramElementTypes give null. ConvertBack is not
 * supported and throws NotImplementedException.
 */
using System;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class ElementTypeToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test rejects null and values of any other type, which then reach the final
            // null return.
            if (value is ProgramElementTypes)
            {
                var elementType = (ProgramElementTypes)value;
                // Each path through this switch either returns a resource path or falls to the
                // null return below.
                switch (elementType)
                {
                    #region Statements

                    // These types break out of the switch and so get null, the same as types with
                    // no case; giving one of them an icon means replacing its break with a return.
                    case ProgramElementTypes.Change:
                    case ProgramElementTypes.Copy:
                    case ProgramElementTypes.Division:
                    case ProgramElementTypes.Multiply:
                    case ProgramElementTypes.Return:
                    case ProgramElementTypes.Subtract:
                    case ProgramElementTypes.Sum:
                    case ProgramElementTypes.IfThenElse:
                    case ProgramElementTypes.SelectF:
                    case ProgramElementTypes.Limit:
                    case ProgramElementTypes.FunctionBlock:
                    case ProgramElementTypes.TimerFunctionBlock:
                    case ProgramElementTypes.CounterFunctionBlock:
                    case ProgramElementTypes.SetLabel:
                    case ProgramElementTypes.Exponent:
                    case ProgramElementTypes.NaturalExponent:
                    case ProgramElementTypes.SquareRoot:
                    case ProgramElementTypes.ChangeSign:
                    case ProgramElementTypes.ValAbs:
                    case ProgramElementTypes.Minimum:
                    case ProgramElementTypes.Logarithm:
                    case ProgramElementTypes.EndIf:
                    case ProgramElementTypes.Else:
                    case ProgramElementTypes.EndWhile:
                    case ProgramElementTypes.EndRepeat:
                        break;

                    #endregion

                    #region ContactCoil

                    // Plain and Nor normally open contacts share the normal contact icon; the
                    // groups below pair types under a shared icon in the same way.
                    case ProgramElementTypes.NorContactNo:
                    case ProgramElementTypes.ContactNo:
                            // The paths are relative pack URIs into the resources of the
                            // JaldeMex.SoMachineBasic.DisplayModules assembly; renaming or moving
                            // an icon there breaks the lookup without any compile error.
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramNormalContact.png";
                    // Both negated variants share one icon, so the picture alone does not tell
                    // them apart.
                    case ProgramElementTypes.ContactNa:
                    case ProgramElementTypes.NorContactNa:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramNegatedContact.png";

                    // Edge contacts are grouped by edge direction only: the rising pair and the
                    // falling pair each combine a No type and a NorNa type under one icon.
                    case ProgramElementTypes.RisingEdgeContactNo:
                    case ProgramElementTypes.RisingEdgeNorContactNa:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramRisingEdge.png";

                    case ProgramElementTypes.FallingEdgeContactNo:
                    case ProgramElementTypes.FallingEdgeNorContactNa:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramFallingEdge.png";

                    // Each of the four Xor variants has an icon of its own.
                    case ProgramElementTypes.XorContact:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramXor.png";
                    case ProgramElementTypes.XorrContact:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramXorr.png";
                    case ProgramElementTypes.XornContact:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramXorn.png";
                    case ProgramElementTypes.XorfContact:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramXorf.png";

                    // Plain, negative, reset and set coils each have a distinct icon.
                    case ProgramElementTypes.Coil:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramCoil.png";
                    case ProgramElementTypes.NegativeCoil:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramNegativeCoil.png";
                    case ProgramElementTypes.ResetCoil:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramResetCoil.png";
                    case ProgramElementTypes.SetCoil:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramSetCoil.png";

                    // GRAFCET
                    case ProgramElementTypes.GrafcetActivationCoilEnd:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramGrafcetActivationCoil.png";
                    case ProgramElementTypes.GrafcetDeactivationCoilEnd:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramGrafcetDeactivationCoil.png";
                        
                    #endregion

                    #region blocks
                    // Compare and operation blocks each get their own block icon.
                    case ProgramElementTypes.CompareOperation:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramComparBlock.png";
                    case ProgramElementTypes.Operation:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramOperBlock.png";
                    #endregion

                    #region end of section
                    // The end of a program and the end of a Grafcet section use the same marker
                    // icon.
                    case ProgramElementTypes.EndOfProgram:
                    case ProgramElementTypes.EndOfGrafcetSection:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramEndOfProgram.png";
                    #endregion

                    #region jumps
                    // Jump and JumpCn have separate icons.
                    case ProgramElementTypes.Jump:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramJump.png";
                    case ProgramElementTypes.JumpCn:
                            return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/DiagramJumpCn.png";
                    #endregion
                }
                
            }
            // Reached by null, by non-enum input, by statement types and by any enum member
            // without a case.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
