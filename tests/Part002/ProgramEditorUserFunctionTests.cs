/*
 * Exercises user function and user function block editing through the POU controllers the
 * workspace opens. The tests cover adding and deleting pins and parameters, name rules across
 * units and pins, turning a parameter into a local variable while keeping addresses, and the
 * project lock that blocks edits. Open is the common entry: it opens a newly added unit, names it
 * and applies, so each test starts from a named, applied controller. Dispose clears the lock one
 * test sets before recreating the default project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, user functions and function blocks (editor side): the user function and function block properties, through
    /// the POU controllers that UserFunctionPresenter / UserFunctionBlockPresenter command, on the
    /// services and the new project of the start.
    /// </summary>
    public class ProgramEditorUserFunctionTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ITransactionManager _transactions;
        private readonly ProgramWorkspaceController _workspace;

        /// <summary>
        /// The transaction manager is resolved alongside the context so tests can call Undo on the
        /// same history the controllers record into.
        /// </summary>
        public ProgramEditorUserFunctionTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }

        /// <summary>
        /// The lock is cleared first because ALockedProjectCannotBeEdited leaves IsLocked set on
        /// the application context.
        /// </summary>
        public void Dispose()
        {
            _context.ApplicationContext.IsLocked = false;
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>Opens the unit just added by the workspace in its editor, which names it.</summary>
        private T Open<T>(UserFunctionPou pou, string name) where T : UserFunctionPouController
        {
            // Assert.IsType fails the test when the workspace opens a controller of another type.
            // Applying right after setting Name commits the name before the test makes its own
            // edits.
            _workspace.OpenPou(pou);
            var controller = Assert.IsType<T>(_workspace.SelectedPouController);
            controller.Name = name;
            controller.ApplyUserFunctionPropertiesExecute(false);
            return controller;
        }

        [Fact]
        public void FunctionBlockInputsAndOutputsAreAddedDeletedAndApplied()
        {
            var pou = _workspace.AddNewUserFunctionBlockPou(LanguageType.IlLadder, -1);
            var controller = Open<UserFunctionBlockPouController>(pou, "Blink");

            // Two inputs, one output and one parameter are added, then input 0 is deleted. The
            // remaining input keeps the name IN1, so pin names are not renumbered after a
            // deletion.
            controller.AddNewFunctionBlockInputExecute();
            controller.AddNewFunctionBlockInputExecute();
            controller.AddNewFunctionBlockOutputExecute();
            controller.AddNewUserFunctionObjectExecute();
            controller.DeleteFunctionBlockInputExecute(0);
            // Only one output exists, at index 0, so deleting index 1 is expected to be refused.
            Assert.False(controller.DeleteFunctionBlockOutputCanExecute(1));
            controller.ApplyUserFunctionPropertiesExecute(false);

            Assert.Equal(new[] { "IN1" }, pou.Inputs.Select(i => i.Name));
            Assert.Equal(new[] { "OUT0" }, pou.Outputs.Select(o => o.Name));
            Assert.Single(pou.Parameters);
            // A single Undo is expected to take the whole block out of the project, so adding the
            // unit and both applies count as one undoable step here.
            _transactions.Undo();
            Assert.DoesNotContain(pou, _context.CurrentProject.SoftwareConfiguration.UserFunctionBlockPous);
        }

        [Fact]
        public void NamesMustBeIdentifiersAndUniqueAmongUserFunctionsAndBlockPins()
        {
            // A user function named Scale is created first so that the block's name can clash with
            // it.
            Open<UserFunctionPouController>(_workspace.AddNewUserFunctionPou(LanguageType.IlLadder, -1), "Scale");
            var controller = Open<UserFunctionBlockPouController>(_workspace.AddNewUserFunctionBlockPou(LanguageType.IlLadder, -1), "Blink");

            // A name starting with a digit is rejected. SCALE is then reported as already used
            // against Scale, so the uniqueness check ignores case, and the unresolved error blocks
            // Apply.
            controller.Name = "2fast";
            Assert.NotNull(controller.ValidationError);
            controller.Name = "SCALE";
            Assert.Contains("already used", controller.ValidationError);
            Assert.False(controller.ApplyUserFunctionPropertiesCanExecute());
            controller.Name = "Blinker";
            controller.AddNewFunctionBlockInputExecute();
            controller.AddNewFunctionBlockOutputExecute();
            // The output is renamed in0, which is expected to clash with the default name of the
            // input added just before, again regardless of case.
            controller.Outputs[0].Name = "in0";
            Assert.Contains("used twice", controller.ValidationError);
            controller.Outputs[0].Name = "Q";
            Assert.True(controller.ApplyUserFunctionPropertiesCanExecute());

            // Cancel returns the controller to its last applied state: the name Blink, no inputs,
            // and nothing left to cancel.
            controller.CancelUserFunctionPropertiesExecute();
            Assert.Equal("Blink", controller.Name);
            Assert.Empty(controller.Inputs);
            Assert.False(controller.CancelUserFunctionPropertiesCanExecute());
        }

        [Fact]
        public void AParameterTurnedIntoAVariableTakesAVariableAddressAndOrderIsKept()
        {
            // Three parameters are added with addresses %PARAM0 to %PARAM2. Turning the first into
            // a local variable gives it %VAR0, and moving up that variable is refused.
            var pou = _workspace.AddNewUserFunctionPou(LanguageType.IlLadder, -1);
            var controller = Open<UserFunctionPouController>(pou, "Calc");
            controller.AddNewUserFunctionObjectExecute();
            controller.AddNewUserFunctionObjectExecute();
            controller.AddNewUserFunctionObjectExecute();

            controller.UserFunctionObjects[0].Type = UserFunctionObjectType.LocalVariable;
            Assert.Equal("%VAR0", controller.UserFunctionObjects[0].DisplayedAddress);
            Assert.False(controller.MoveUpUserFunctionObjectCanExecute("%VAR0"));
            // After %PARAM2 is moved up and %PARAM1 deleted, the applied unit keeps %PARAM2 as its
            // only parameter and %VAR0 as its only variable, so addresses survive moves and
            // deletions unchanged.
            controller.MoveUpUserFunctionObjectExecute("%PARAM2");
            controller.DeleteUserFunctionObjectExecute("%PARAM1");
            controller.ApplyUserFunctionPropertiesExecute(true);

            Assert.Equal(new[] { "%PARAM2" }, pou.Parameters.Select(p => p.DisplayedAddress));
            Assert.Equal(new[] { "%VAR0" }, pou.Variables.Select(p => p.DisplayedAddress));
        }

        [Fact]
        public void ALockedProjectCannotBeEdited()
        {
            var controller = Open<UserFunctionPouController>(_workspace.AddNewUserFunctionPou(LanguageType.IlLadder, -1), "Calc");
            // With the project locked, adding objects or a return value is refused, and even a
            // description change cannot be applied.
            _context.ApplicationContext.IsLocked = true;

            Assert.False(controller.AddNewUserFunctionObjectCanExecute());
            Assert.False(controller.AddNewReturnValueCanExecute());
            controller.Description = "changed";
            Assert.False(controller.ApplyUserFunctionPropertiesCanExecute());
        }
    }
}
