/*
 * Manages the units of the tasks as the program tree changes them. Selection has two parts:
 * _selectedPouController is the current unit, and _selectedPouControllers is the group selected
 * with shift or control. The two are kept consistent by writing the field directly and raising the
 * change notifications here. Adding and pasting create units of the task's own type and number
 * subroutines. Every insertion goes through InsertPous, which applies the change at once and
 * records one undo step that removes the units again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The units of the tasks as the program tree changes them: the units selected, adding and
    /// pasting units into a task at a place (undoable), and the editors of the units.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        /// <summary>
        /// Holds the current unit whenever one is set; KeepSelectedPouInSelection restores that
        /// rule when the current unit changes from elsewhere.
        /// </summary>
        private readonly ObservableCollection<PouController> _selectedPouControllers = new ObservableCollection<PouController>();

        /// <summary>
        /// The units selected together in the tree; the selected unit is one of them.
        /// </summary>
        public ObservableCollection<PouController> SelectedPouControllers
        {
            get { return _selectedPouControllers; }
        }

        public IEnumerable<IlLadderController> IlLadderControllers
        {
            get { return _pouControllers.OfType<IlLadderController>(); }
        }

        public IEnumerable<GrafcetController> GrafcetControllers
        {
            get { return _pouControllers.OfType<GrafcetController>(); }
        }

        /// <summary>
        /// Each typed overload casts the controller found for the unit; a controller of another
        /// type throws InvalidCastException, while null stays null.
        /// </summary>
        public IlLadderController GetPouController(IlLadderPou pou)
        {
            return (IlLadderController)GetPouController((PouBase)pou);
        }

        public GrafcetController GetPouController(GrafcetPou pou)
        {
            return (GrafcetController)GetPouController((PouBase)pou);
        }

        public UserFunctionPouController GetPouController(UserFunctionPou pou)
        {
            return (UserFunctionPouController)GetPouController((PouBase)pou);
        }

        public UserFunctionBlockPouController GetPouController(UserFunctionBlockPou pou)
        {
            return (UserFunctionBlockPouController)GetPouController((PouBase)pou);
        }

        /// <summary>
        /// The rung selected in the selected IL/Ladder unit, or null.
        /// </summary>
        public RungController GetSelectedRungController()
        {
            var ilLadderController = SelectedPouController as IlLadderController;
            return ilLadderController != null ? ilLadderController.SelectedRung : null;
        }

        /// <summary>
        /// Makes a unit the only one selected.
        /// </summary>
        public void SelectPou(PouController pouController)
        {
            SelectedPouController = pouController;
        }

        /// <summary>
        /// Selects a unit; with <paramref name="addToSelection"/> the units selected before stay selected (shift-click).
        /// </summary>
        public void SelectPou(PouController pouController, bool addToSelection)
        {
            // Without shift, or with no unit, selection goes through the single-selection path,
            // which drops the group.
            if (!addToSelection || pouController == null)
            {
                SelectPou(pouController);
                return;
            }
            if (!_selectedPouControllers.Contains(pouController))
            {
                // A unit is added only once, so shift-clicking a unit that is already selected
                // does not duplicate it.
                _selectedPouControllers.Add(pouController);
            }
            if (_selectedPouController != pouController)
            {
                // The field is set directly between the two notifications, in place of the
                // SelectedPouController setter that SelectPou uses, so the rest of the group stays
                // selected.
                RaisePropertyChanged("SelectedPouControllerChanging");
                _selectedPouController = pouController;
                RaisePropertyChanged("SelectedPouController");
            }
        }

        /// <summary>
        /// Adds a unit to the selection or takes it out (control-click).
        /// </summary>
        public void ToggleSelectionOnPou(PouController pouController)
        {
            if (_selectedPouControllers.Contains(pouController))
            {
                _selectedPouControllers.Remove(pouController);
                if (_selectedPouController == pouController)
                {
                    // When the current unit is taken out of the group, the first unit left becomes
                    // current, or null when the group is now empty.
                    _selectedPouController = _selectedPouControllers.FirstOrDefault();
                    RaisePropertyChanged("SelectedPouController");
                }
            }
            else
            {
                _selectedPouControllers.Add(pouController);
                _selectedPouController = pouController;
                RaisePropertyChanged("SelectedPouController");
            }
        }

        /// <summary>
        /// With null, the group is cleared. A unit outside the group becomes the group's only
        /// member. A unit already in the group leaves the group as it is, which keeps a shift
        /// selection.
        /// </summary>
        private void KeepSelectedPouInSelection(PouController pouController)
        {
            if (pouController == null)
            {
                _selectedPouControllers.Clear();
            }
            else if (!_selectedPouControllers.Contains(pouController))
            {
                _selectedPouControllers.Clear();
                _selectedPouControllers.Add(pouController);
            }
        }

        #region Add units

        /// <summary>
        /// Adds a new unit to the MAST task before the unit at index (at the end for -1) and
        /// selects it. An IL/Ladder unit starts with one empty rung.
        /// </summary>
        public PouBase AddNewMastPou(LanguageType languageType, int index)
        {
            // Any language other than Grafcet gives an IL/Ladder unit.
            PouBase pou = languageType == LanguageType.Grafcet ? (PouBase)new GrafcetPou() : NewIlLadderPou<IlLadderPou>();
            InsertPous(CurrentProject.SoftwareConfiguration.MastPous, new[] { pou }, index, "Add POU");
            return pou;
        }

        /// <summary>
        /// Adds a new free unit (subroutine), numbered with the first subroutine number free.
        /// </summary>
        public FreePou AddNewFreePou(LanguageType languageType, int index)
        {
            var freePous = CurrentProject.SoftwareConfiguration.FreePous;
            var pou = NewIlLadderPou<FreePou>();
            // The number is the lowest one no subroutine uses: with subroutines 0, 1 and 3 it is
            // 2.
            pou.Number = FirstFreeSubroutineNumber();
            InsertPous(freePous, new[] { pou }, index, "Add free POU");
            return pou;
        }

        /// <summary>
        /// Gives the FAST task its unit, or an event its subroutine.
        /// </summary>
        public IlLadderPou AddNewPouToEventOrFast(string eventAddress, bool isFast)
        {
            var software = CurrentProject.SoftwareConfiguration;
            if (isFast)
            {
                // A FAST unit has no event address or number; it always goes to the end of the
                // periodic task.
                var periodicPou = NewIlLadderPou<PeriodicPou>();
                InsertPous(software.PeriodicPous, new[] { periodicPou }, -1, "Add FAST POU");
                return periodicPou;
            }
            var eventPou = NewIlLadderPou<EventPou>();
            eventPou.EventAddress = eventAddress;
            // Event subroutines draw their numbers from the same set as free units, since
            // FirstFreeSubroutineNumber looks at every Subroutine in the program.
            eventPou.Number = FirstFreeSubroutineNumber();
            InsertPous(software.EventPous, new[] { eventPou }, -1, "Add event POU");
            // The event's input or threshold names its subroutine: the tree finds it there.
            Program.Pou.IlLadder.SubroutineHelper.UpdateSubroutineNameInLinkedObject(eventPou);
            return eventPou;
        }

        public UserFunctionPou AddNewUserFunctionPou(LanguageType languageType, int index)
        {
            var pou = NewIlLadderPou<UserFunctionPou>();
            InsertPous(CurrentProject.SoftwareConfiguration.UserFunctionPous, new[] { pou }, index, "Add user function");
            return pou;
        }

        public UserFunctionBlockPou AddNewUserFunctionBlockPou(LanguageType languageType, int index)
        {
            var pou = NewIlLadderPou<UserFunctionBlockPou>();
            InsertPous(CurrentProject.SoftwareConfiguration.UserFunctionBlockPous, new[] { pou }, index, "Add user function block");
            return pou;
        }

        private static T NewIlLadderPou<T>() where T : IlLadderPou, new()
        {
            // The name starts empty, and the single empty rung gives the editor a rung to work in.
            var pou = new T { Name = string.Empty };
            pou.RungEntities.Add(new RungEntity());
            return pou;
        }

        /// <summary>
        /// Numbers a pasted subroutine with the first number free in the program and among the
        /// subroutines pasted with it.
        /// </summary>
        private void Number(Subroutine pou, List<Subroutine> numbered)
        {
            // Pasted units are numbered before any of them is inserted, so the numbers already
            // handed out in this paste must count as taken. If the program uses 0 and 1, two
            // pasted subroutines get 2 and then 3.
            pou.Number = FirstFreeSubroutineNumber(numbered.Select(s => s.Number));
            numbered.Add(pou);
        }

        /// <summary>
        /// Returns the lowest non-negative number that is neither held by a subroutine of the
        /// program nor listed in alsoTaken.
        /// </summary>
        private int FirstFreeSubroutineNumber(IEnumerable<int> alsoTaken = null)
        {
            var used = CurrentProject.SoftwareConfiguration.Pous.OfType<Subroutine>().Select(s => s.Number)
                .Concat(alsoTaken ?? Enumerable.Empty<int>()).ToList();
            int number = 0;
            while (used.Contains(number))
            {
                number++;
            }
            return number;
        }

        #endregion

        #region Paste units

        public void PastePousToMast(int index)
        {
            var copied = ClipboardHelper.GetData<PouCopyPaste>();
            if (copied != null)
            {
                // Grafcet units are cloned as they are. Every other unit becomes an IL/Ladder
                // unit, because the MAST task holds only these two kinds.
                var pous = copied.Pous.Select(p => p is GrafcetPou ? p.ClonePou() : ConvertPou<IlLadderPou>(p)).ToList();
                InsertPous(CurrentProject.SoftwareConfiguration.MastPous, pous, index, "Paste POUs");
            }
        }

        public void PastePousToFree(int index)
        {
            // A new list for each paste, so numbers handed out in one paste do not block the next.
            var numbered = new List<Subroutine>();
            PasteIlLadderPous(CurrentProject.SoftwareConfiguration.FreePous, index, pou => Number(pou, numbered));
        }

        public void PastePousToFast()
        {
            PasteIlLadderPous(CurrentProject.SoftwareConfiguration.PeriodicPous, -1, null);
        }

        public void PastePousToEvent(string eventAddress, int index)
        {
            var numbered = new List<Subroutine>();
            PasteIlLadderPous(CurrentProject.SoftwareConfiguration.EventPous, index, pou =>
            {
                pou.EventAddress = eventAddress;
                Number(pou, numbered);
            });
        }

        public void PastePousToUserFunction(int index)
        {
            PasteIlLadderPous(CurrentProject.SoftwareConfiguration.UserFunctionPous, index, null);
        }

        public void PastePousToUserFunctionBlockPou(int index)
        {
            PasteIlLadderPous(CurrentProject.SoftwareConfiguration.UserFunctionBlockPous, index, null);
        }

        /// <summary>
        /// Only IL/Ladder units on the clipboard are pasted; any others are skipped. prepare runs
        /// on each converted unit before the insert, and can set the fields of the target task.
        /// When nothing is left, InsertPous returns without recording a step.
        /// </summary>
        private void PasteIlLadderPous<T>(ObservableCollection<T> taskPous, int index, Action<T> prepare) where T : IlLadderPou, new()
        {
            var copied = ClipboardHelper.GetData<PouCopyPaste>();
            if (copied == null)
            {
                return;
            }
            var pous = new List<T>();
            foreach (var source in copied.Pous.OfType<IlLadderPou>())
            {
                var pou = ConvertPou<T>(source);
                pous.Add(pou);
                if (prepare != null)
                {
                    prepare(pou);
                }
            }
            InsertPous(taskPous, pous, index, "Paste POUs");
        }

        /// <summary>
        /// A copy of an IL/Ladder unit as a unit of another task: same name (numbered if taken),
        /// description and copies of the rungs.
        /// </summary>
        private T ConvertPou<T>(PouBase source) where T : IlLadderPou, new()
        {
            // Creating a new T gives the copy the target task's unit type; the name is checked
            // against the units already in the program.
            var pou = new T { Name = UniquePouName(source.Name), Description = source.Description };
            var ilLadderSource = source as IlLadderPou;
            if (ilLadderSource != null)
            {
                // Rungs are cloned so the pasted unit does not share rungs with the unit it came
                // from. A source that is not IL/Ladder gives a unit with no rungs at all.
                foreach (var rung in ilLadderSource.RungEntities)
                {
                    pou.RungEntities.Add(rung.Clone());
                }
            }
            return pou;
        }

        private string UniquePouName(string name)
        {
            var pous = CurrentProject.SoftwareConfiguration.Pous;
            // Names compare case-insensitively; an empty or null name is returned unchanged.
            if (string.IsNullOrEmpty(name) || !pous.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                return name;
            }
            // With "Main" and "Main_1" already taken, the loop stops at "Main_2".
            int i = 1;
            while (pous.Any(p => string.Equals(p.Name, name + "_" + i, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
            }
            return name + "_" + i;
        }

        #endregion

        /// <summary>
        /// Inserts units into a task before the unit at index (at the end when index is out of
        /// range) and selects the first; undo takes them out again.
        /// </summary>
        public void InsertPous<T>(ObservableCollection<T> taskPous, IList<T> pous, int index, string description) where T : PouBase
        {
            if (pous.Count == 0)
            {
                return;
            }
            // The index is clamped before the closures capture it: in a task of 3 units, -1 or 7
            // becomes 3, which means the end.
            if (index < 0 || index > taskPous.Count)
            {
                index = taskPous.Count;
            }
            Action redo = () =>
            {
                for (int i = 0; i < pous.Count; i++)
                {
                    // Inserting at index + i keeps the pasted units in their clipboard order.
                    taskPous.Insert(index + i, pous[i]);
                }
                // The first inserted unit becomes the only unit selected, both now and on every
                // redo.
                SelectPou(GetPouController(pous[0]));
            };
            Action undo = () =>
            {
                foreach (var pou in pous)
                {
                    // Units are removed by reference, so undo takes out exactly these units
                    // wherever they now stand.
                    taskPous.Remove(pou);
                }
                ReleaseRemovedPous();
            };
            redo();
            if (description != null)
            {
                // A null description performs the insertion without recording it, so it cannot be
                // undone.
                TransactionManager.Record(new UndoRedoCommand(description, undo, redo));
            }
        }
    }
}
