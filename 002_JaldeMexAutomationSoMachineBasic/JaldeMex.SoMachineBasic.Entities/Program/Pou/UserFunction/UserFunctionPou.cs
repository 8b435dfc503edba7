using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>
    /// A user function: rungs called with parameters, using local variables, giving back a
    /// return value.
    /// </summary>
    public class UserFunctionPou : IlLadderPou
    {
        public UserFunctionPou()
            : this(PouType.UserFunction)
        {
        }

        protected UserFunctionPou(PouType pouType)
            : base(pouType)
        {
            Parameters = new ObservableCollection<UserFunctionObject>();
            Variables = new ObservableCollection<UserFunctionObject>();
        }

        /// <summary>
        /// Null when the function returns nothing.
        /// </summary>
        public UserFunctionObject ReturnValue { get; set; }

        public ObservableCollection<UserFunctionObject> Parameters { get; private set; }

        public ObservableCollection<UserFunctionObject> Variables { get; private set; }
    }
}
