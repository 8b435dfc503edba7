/*
 * Edits a user function block as the user function editor does, with the block's inputs and
 * outputs added. The inputs and outputs are held as working copies in two observable collections.
 * Both collections are hooked through HookEditedCollection in the constructor. LoadEdited fills
 * the copies from the block, and SaveEdited writes fresh copies back after the base properties are
 * saved. Until SaveEdited runs, the block's own lists stay untouched. ValidationError checks the
 * function's rules first, then the names of the inputs and outputs, and reports only the first
 * problem it finds.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// The controller of a user function block: a user function's properties plus the block's
    /// named inputs and outputs, edited and applied the same way.
    /// </summary>
    public class UserFunctionBlockPouController : UserFunctionPouController
    {
        /// <summary>
        /// Working copies of the block's inputs, ordered as shown; they only reach the block
        /// through SaveEdited.
        /// </summary>
        private readonly ObservableCollection<UserFunctionBlockInput> _inputs = new ObservableCollection<UserFunctionBlockInput>();
        private readonly ObservableCollection<UserFunctionBlockOutput> _outputs = new ObservableCollection<UserFunctionBlockOutput>();

        /// <summary>
        /// Both collections are hooked here, so every constructor that chains to this() has them
        /// hooked before a pou is assigned.
        /// </summary>
        public UserFunctionBlockPouController()
        {
            HookEditedCollection(_inputs);
            HookEditedCollection(_outputs);
        }

        /// <summary>
        /// The transaction manager is set before Pou, so it is already present when the pou is
        /// assigned.
        /// </summary>
        public UserFunctionBlockPouController(UserFunctionBlockPou pou, ITransactionManager transactionManager)
            : this()
        {
            TransactionManager = transactionManager;
            Pou = pou;
        }

        /// <summary>
        /// Null when Pou is a plain user function and not a block, which turns off the add
        /// commands.
        /// </summary>
        public UserFunctionBlockPou UserFunctionBlockPou
        {
            get { return Pou as UserFunctionBlockPou; }
        }

        public ObservableCollection<UserFunctionBlockInput> Inputs
        {
            get { return _inputs; }
        }

        public ObservableCollection<UserFunctionBlockOutput> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Adds the function's checks: every input and output has a valid name that no other input
        /// or output of the block uses.
        /// </summary>
        public override string ValidationError
        {
            get
            {
                // The function's own error takes precedence, so a name problem is reported only
                // once the function itself is valid.
                var error = base.ValidationError;
                if (error != null)
                {
                    return error;
                }
                // Inputs and outputs share one namespace: an input and an output may not have the
                // same name.
                var names = _inputs.Select(i => i.Name).Concat(_outputs.Select(o => o.Name)).ToList();
                if (names.Any(n => !IsIdentifier(n)))
                {
                    return string.Format("'{0}' is not a valid input or output name.", names.First(n => !IsIdentifier(n)));
                }
                // Upper-casing makes the duplicate check case-insensitive: "Start" and "START"
                // form one group of two, and the message quotes the first of them, "Start".
                var duplicate = names.GroupBy(n => n.ToUpperInvariant()).FirstOrDefault(g => g.Count() > 1);
                return duplicate != null ? string.Format("The input or output name '{0}' is used twice.", duplicate.First()) : null;
            }
        }

        public bool AddNewFunctionBlockInputCanExecute()
        {
            // Adding needs a block; a plain user function has no inputs or outputs.
            return UserFunctionBlockPou != null && CanEdit;
        }

        /// <summary>
        /// Adds an input named after the first free INn.
        /// </summary>
        public void AddNewFunctionBlockInputExecute()
        {
            // With inputs IN0 and IN2 present, the new input is named IN1.
            _inputs.Add(new UserFunctionBlockInput { Name = NextFreeName("IN") });
        }

        public bool AddNewFunctionBlockOutputCanExecute()
        {
            return UserFunctionBlockPou != null && CanEdit;
        }

        public void AddNewFunctionBlockOutputExecute()
        {
            _outputs.Add(new UserFunctionBlockOutput { Name = NextFreeName("OUT") });
        }

        public bool DeleteFunctionBlockInputCanExecute(int index)
        {
            // The index must point at an existing row; DeleteFunctionBlockInputExecute does not
            // check again, and RemoveAt throws when the index is out of range.
            return CanEdit && index >= 0 && index < _inputs.Count;
        }

        public void DeleteFunctionBlockInputExecute(int index)
        {
            _inputs.RemoveAt(index);
        }

        public bool DeleteFunctionBlockOutputCanExecute(int index)
        {
            return CanEdit && index >= 0 && index < _outputs.Count;
        }

        public void DeleteFunctionBlockOutputExecute(int index)
        {
            _outputs.RemoveAt(index);
        }

        protected override void LoadEdited(UserFunctionPou pou)
        {
            // A pou that is not a block empties both lists, so rows from a block shown earlier do
            // not carry over.
            var block = pou as UserFunctionBlockPou;
            Replace(_inputs, block != null ? block.Inputs.Select(Copy) : Enumerable.Empty<UserFunctionBlockInput>());
            Replace(_outputs, block != null ? block.Outputs.Select(Copy) : Enumerable.Empty<UserFunctionBlockOutput>());
        }

        protected override void SaveEdited(UserFunctionPou pou)
        {
            base.SaveEdited(pou);
            // The direct cast requires a block; any other pou throws InvalidCastException here.
            var block = (UserFunctionBlockPou)pou;
            // Copies are stored, so later edits in the controller do not change the saved block
            // until the next save.
            Replace(block.Inputs, _inputs.Select(Copy));
            Replace(block.Outputs, _outputs.Select(Copy));
        }

        /// <summary>
        /// Only the name and the comment are copied; these copies keep the block and the working
        /// lists from sharing objects.
        /// </summary>
        private static UserFunctionBlockInput Copy(UserFunctionBlockInput input)
        {
            return new UserFunctionBlockInput { Name = input.Name, Comment = input.Comment };
        }

        private static UserFunctionBlockOutput Copy(UserFunctionBlockOutput output)
        {
            // Outputs also keep their MainCompiledIoName, which the user does not edit in this
            // controller.
            return new UserFunctionBlockOutput { Name = output.Name, Comment = output.Comment, MainCompiledIoName = output.MainCompiledIoName };
        }

        private string NextFreeName(string prefix)
        {
            // Counting starts at 0, and names used by inputs and by outputs are both skipped, so
            // the first output is OUT0 even when inputs exist.
            int index = 0;
            while (_inputs.Any(i => i.Name == prefix + index) || _outputs.Any(o => o.Name == prefix + index))
            {
                index++;
            }
            return prefix + index;
        }
    }
}
