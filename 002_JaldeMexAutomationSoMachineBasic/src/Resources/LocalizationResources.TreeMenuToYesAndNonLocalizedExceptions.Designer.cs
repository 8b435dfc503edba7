namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class LocalizationResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to move the rung(s) up?.
        /// </summary>
        public static string treeMenuMoveUpRungs {
            get {
                return ResourceManager.GetString("treeMenuMoveUpRungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPasteGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuPasteGrafcetPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPasteGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuPasteGrafcetPous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPastePou {
            get {
                return ResourceManager.GetString("treeMenuPastePou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPastePous {
            get {
                return ResourceManager.GetString("treeMenuPastePous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPasteRung {
            get {
                return ResourceManager.GetString("treeMenuPasteRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string treeMenuPasteRungs {
            get {
                return ResourceManager.GetString("treeMenuPasteRungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to paste the User Function?.
        /// </summary>
        public static string treeMenuPasteUserFunctionPou {
            get {
                return ResourceManager.GetString("treeMenuPasteUserFunctionPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to paste the User Functions?.
        /// </summary>
        public static string treeMenuPasteUserFunctionPous {
            get {
                return ResourceManager.GetString("treeMenuPasteUserFunctionPous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string treeMenuRemoveDevice {
            get {
                return ResourceManager.GetString("treeMenuRemoveDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string treeMenuRemovePage {
            get {
                return ResourceManager.GetString("treeMenuRemovePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string treeMenuRemoveWatchList {
            get {
                return ResourceManager.GetString("treeMenuRemoveWatchList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string treeMenuRemoveWatchLists {
            get {
                return ResourceManager.GetString("treeMenuRemoveWatchLists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameButton {
            get {
                return ResourceManager.GetString("treeMenuRenameButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameDevice {
            get {
                return ResourceManager.GetString("treeMenuRenameDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuRenameGrafcetPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameGrafcetStepPou {
            get {
                return ResourceManager.GetString("treeMenuRenameGrafcetStepPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenamePage {
            get {
                return ResourceManager.GetString("treeMenuRenamePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenamePou {
            get {
                return ResourceManager.GetString("treeMenuRenamePou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameRung {
            get {
                return ResourceManager.GetString("treeMenuRenameRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameTransitionRung {
            get {
                return ResourceManager.GetString("treeMenuRenameTransitionRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameUserFunctionPou {
            get {
                return ResourceManager.GetString("treeMenuRenameUserFunctionPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string treeMenuRenameWatchList {
            get {
                return ResourceManager.GetString("treeMenuRenameWatchList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unassign Free PU.
        /// </summary>
        public static string treeMenuUnassignFreePou {
            get {
                return ResourceManager.GetString("treeMenuUnassignFreePou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event.
        ///Event configuration.
        ///.
        /// </summary>
        public static string treeviewEventTemplate {
            get {
                return ResourceManager.GetString("treeviewEventTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impossible to edit a User Function that contains unsupported blocks.
        ///Edit will be locked..
        /// </summary>
        public static string UdfbEditImpossibleBlocksUsed {
            get {
                return ResourceManager.GetString("UdfbEditImpossibleBlocksUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This User Function Block is currently in download.
        ///This operation will trigger a full download..
        /// </summary>
        public static string UdfGlobalVarWarning {
            get {
                return ResourceManager.GetString("UdfGlobalVarWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This User Function has no function block parameter..
        /// </summary>
        public static string UDFNoParameter {
            get {
                return ResourceManager.GetString("UDFNoParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This User Function has no return value..
        /// </summary>
        public static string UDFNoReturnValue {
            get {
                return ResourceManager.GetString("UDFNoReturnValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This User Function has no local variable..
        /// </summary>
        public static string UDFNoVariable {
            get {
                return ResourceManager.GetString("UDFNoVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compiled Type.
        /// </summary>
        public static string UdfObjectCompiledTypeTooltip {
            get {
                return ResourceManager.GetString("UdfObjectCompiledTypeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displayed Address.
        /// </summary>
        public static string UdfObjectDisplayedAddressTooltip {
            get {
                return ResourceManager.GetString("UdfObjectDisplayedAddressTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDF Type.
        /// </summary>
        public static string UdfObjectTypeHeader {
            get {
                return ResourceManager.GetString("UdfObjectTypeHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Defined Type.
        /// </summary>
        public static string UdfObjectTypeTooltip {
            get {
                return ResourceManager.GetString("UdfObjectTypeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undefined or unknown value( {0} ) for the enumeration type {1}.
        /// </summary>
        public static string UndefinedValueForEnumErrorMessage {
            get {
                return ResourceManager.GetString("UndefinedValueForEnumErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo Online Modification.
        /// </summary>
        public static string UndoOnlineModif {
            get {
                return ResourceManager.GetString("UndoOnlineModif", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error. Application state cannot be determined..
        /// </summary>
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unforce.
        /// </summary>
        public static string UnforceTooltip {
            get {
                return ResourceManager.GetString("UnforceTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock Project Protection.
        /// </summary>
        public static string UnlockProjectProtectionTooltip {
            get {
                return ResourceManager.GetString("UnlockProjectProtectionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Now.
        /// </summary>
        public static string UpdateFwNow {
            get {
                return ResourceManager.GetString("UpdateFwNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used current [A].
        /// </summary>
        public static string UsedAmpsHeader {
            get {
                return ResourceManager.GetString("UsedAmpsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Function Block. Drag &amp; Drop it into the application..
        /// </summary>
        public static string userDefinedFunctionBlockToolTip {
            get {
                return ResourceManager.GetString("userDefinedFunctionBlockToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interface.
        /// </summary>
        public static string UserFunctionBlockView {
            get {
                return ResourceManager.GetString("UserFunctionBlockView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Defined Functions.
        /// </summary>
        public static string UserFunctionDefinition {
            get {
                return ResourceManager.GetString("UserFunctionDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Function Object Local Variables for the User Function Object {0}.
        /// </summary>
        public static string UserFunctionObjectLocalVariables {
            get {
                return ResourceManager.GetString("UserFunctionObjectLocalVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Function Object Parameters for the User Function Object {0}.
        /// </summary>
        public static string UserFunctionObjectParameters {
            get {
                return ResourceManager.GetString("UserFunctionObjectParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Function Object Return Value for the User Function Object {0}.
        /// </summary>
        public static string UserFunctionObjectReturnValue {
            get {
                return ResourceManager.GetString("UserFunctionObjectReturnValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Function Protection     Editing User Function Blocks, Pous and datatypes is only allowed if the project is unprotected..
        /// </summary>
        public static string UserFunctionProtectionTitle {
            get {
                return ResourceManager.GetString("UserFunctionProtectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max value.
        /// </summary>
        public static string ValMax {
            get {
                return ResourceManager.GetString("ValMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min value.
        /// </summary>
        public static string ValMin {
            get {
                return ResourceManager.GetString("ValMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value :.
        /// </summary>
        public static string ValueWithColon {
            get {
                return ResourceManager.GetString("ValueWithColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable.
        /// </summary>
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable :.
        /// </summary>
        public static string VariableWithColon {
            get {
                return ResourceManager.GetString("VariableWithColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify the Ethernet configuration (use a fixed Ip Address)..
        /// </summary>
        public static string VerifyTheEthernetConfiguration {
            get {
                return ResourceManager.GetString("VerifyTheEthernetConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reloading tree will unbind all objects. Continue?.
        /// </summary>
        public static string WarnCatalogReloading {
            get {
                return ResourceManager.GetString("WarnCatalogReloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The current temperature is {0} K.
        ///This value is not acceptable and will be corrected..
        /// </summary>
        public static string warningNegativeTemperature {
            get {
                return ResourceManager.GetString("warningNegativeTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Possible Values (0-100).
        /// </summary>
        public static string WarningPopupTitle {
            get {
                return ResourceManager.GetString("WarningPopupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please confirm the new value({0}) for DescriptorConfig of {1} sensor or execute a calibration..
        /// </summary>
        public static string warningResistanceNTCAssistant {
            get {
                return ResourceManager.GetString("warningResistanceNTCAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User tasks and external events mapped on their watchdogs
        ///might not work anymore with a cycle time above the watchdog time..
        /// </summary>
        public static string WarnUserCpuRisk {
            get {
                return ResourceManager.GetString("WarnUserCpuRisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove variable.
        /// </summary>
        public static string watchListContextMenuRemoveSelectedObject {
            get {
                return ResourceManager.GetString("watchListContextMenuRemoveSelectedObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force.
        /// </summary>
        public static string watchListForce {
            get {
                return ResourceManager.GetString("watchListForce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word.
        /// </summary>
        public static string Word {
            get {
                return ResourceManager.GetString("Word", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force to 0.
        /// </summary>
        public static string Write0Tooltip {
            get {
                return ResourceManager.GetString("Write0Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force to 1.
        /// </summary>
        public static string Write1Tooltip {
            get {
                return ResourceManager.GetString("Write1Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WriteAccess.
        /// </summary>
        public static string WriteAcces {
            get {
                return ResourceManager.GetString("WriteAcces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write Access.
        /// </summary>
        public static string WriteAccessPropertyName {
            get {
                return ResourceManager.GetString("WriteAccessPropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write and Read a value to the selected address. Drag &amp; Drop it into the application..
        /// </summary>
        public static string writeReadVarBasicToolTip {
            get {
                return ResourceManager.GetString("writeReadVarBasicToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write a value to the selected address. Drag &amp; Drop it into the application..
        /// </summary>
        public static string writeVarBasicToolTip {
            get {
                return ResourceManager.GetString("writeVarBasicToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XOR.
        /// </summary>
        public static string XorHeader {
            get {
                return ResourceManager.GetString("XorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XOR.
        /// </summary>
        public static string XorHeaderTooltip {
            get {
                return ResourceManager.GetString("XorHeaderTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify the expansion module&apos;s production year..
        /// </summary>
        public static string YearHeaderToolTip {
            get {
                return ResourceManager.GetString("YearHeaderToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes. 
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NonLocalizedExceptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NonLocalizedExceptions() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.NonLoca" +
                            "lizedExceptions", typeof(NonLocalizedExceptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The DataContext of the underlying DataGrid is not an ObservableCollection.
        /// </summary>
        internal static string DataContextNotObservableCollection {
            get {
                return ResourceManager.GetString("DataContextNotObservableCollection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The DragDropService must be instancied at the begening of the application.
        /// </summary>
        internal static string DragDropServiceNotInstancied {
            get {
                return ResourceManager.GetString("DragDropServiceNotInstancied", resourceCulture);
            }
        }
    }
}
