namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    /// <summary>
    /// Knowledge of the programming language shared by the editors.
    /// </summary>
    public class LanguageModelManager
    {
        private static readonly LanguageModelManager _instance = new LanguageModelManager();

        private LanguageModelManager()
        {
            TypeInfo = new LanguageTypeInfo();
        }

        public static LanguageModelManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The elementary types of the language.</summary>
        public LanguageTypeInfo TypeInfo { get; private set; }
    }
}
