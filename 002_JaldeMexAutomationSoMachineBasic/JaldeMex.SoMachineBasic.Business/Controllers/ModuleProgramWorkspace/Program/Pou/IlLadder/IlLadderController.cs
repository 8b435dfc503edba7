using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder
{
    /// <summary>
    /// The controller of an IL/Ladder program organization unit: one rung controller per rung of
    /// the unit, in the rungs' order, and the rungs selected in it.
    /// </summary>
    public class IlLadderController : PouController
    {
        private RungController _selectedRung;
        private IlLadderPou _followedPou;

        public IlLadderController()
        {
            Rungs = new ObservableCollection<RungController>();
            SelectedRungs = new ObservableCollection<RungController>();
        }

        public ObservableCollection<RungController> Rungs { get; private set; }

        /// <summary>
        /// The rungs selected together; the selected rung is one of them.
        /// </summary>
        public ObservableCollection<RungController> SelectedRungs { get; private set; }

        public RungController SelectedRung
        {
            get { return _selectedRung; }
            set
            {
                _selectedRung = value;
                if (value == null)
                {
                    SelectedRungs.Clear();
                }
                else if (!SelectedRungs.Contains(value))
                {
                    SelectedRungs.Clear();
                    SelectedRungs.Add(value);
                }
                RaisePropertyChanged("SelectedRung");
            }
        }

        public RungController GetRungController(Guid rungId)
        {
            return Rungs.FirstOrDefault(r => r.Entity.Id == rungId);
        }

        protected override void OnPouChanged()
        {
            if (_followedPou != null)
            {
                _followedPou.RungEntities.CollectionChanged -= OnRungEntitiesChanged;
            }
            _followedPou = Pou as IlLadderPou;
            if (_followedPou != null)
            {
                _followedPou.RungEntities.CollectionChanged += OnRungEntitiesChanged;
            }
            SyncRungs();
            base.OnPouChanged();
        }

        private void OnRungEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncRungs();
        }

        /// <summary>
        /// Keeps one controller per rung entity, in the entities' order, and numbers the rungs.
        /// </summary>
        private void SyncRungs()
        {
            var entities = _followedPou != null ? _followedPou.RungEntities.ToList() : new System.Collections.Generic.List<RungEntity>();
            foreach (var removed in Rungs.Where(r => !entities.Contains(r.Entity)).ToList())
            {
                Rungs.Remove(removed);
                SelectedRungs.Remove(removed);
                if (_selectedRung == removed)
                {
                    _selectedRung = SelectedRungs.FirstOrDefault();
                    RaisePropertyChanged("SelectedRung");
                }
            }
            for (int i = 0; i < entities.Count; i++)
            {
                entities[i].RungIndex = i;
                var controller = Rungs.FirstOrDefault(r => r.Entity == entities[i]);
                if (controller == null)
                {
                    Rungs.Insert(i, new RungController(this, entities[i]));
                }
                else if (Rungs.IndexOf(controller) != i)
                {
                    Rungs.Move(Rungs.IndexOf(controller), i);
                }
            }
        }
    }
}
