using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A POU written as a Grafcet chart: its steps, transitions, forks and junctions.
    /// </summary>
    public class GrafcetPou : PouBase, INotifyPropertyChanged, ICloneable
    {
        private ObservableCollection<IGrafcetElement> _elements = new ObservableCollection<IGrafcetElement>();

        public GrafcetPou()
            : base(PouType.Grafcet)
        {
            DictOldIdNewId = new Dictionary<Guid, Guid>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<IGrafcetElement> Elements
        {
            get { return _elements; }
            set
            {
                _elements = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Elements"));
                }
            }
        }

        /// <summary>
        /// On a clone: the id of each element of the original chart, with the id of its copy.
        /// </summary>
        public Dictionary<Guid, Guid> DictOldIdNewId { get; private set; }

        /// <summary>
        /// The step or transition whose actions or condition POU has this id, or null.
        /// </summary>
        public IGrafcetElement GetParentGrafcetElementByPouId(Guid pouId)
        {
            return Elements.FirstOrDefault(e => (e is GrafcetNodeStep && ((GrafcetNodeStep)e).StepIlLadderPou.Id == pouId)
                || (e is GrafcetTransition && ((GrafcetTransition)e).TransitionPou.Id == pouId));
        }

        /// <summary>
        /// A deep copy of the chart: new elements with new ids, linked as the originals are.
        /// </summary>
        public object Clone()
        {
            var clone = new GrafcetPou { Name = Name, Description = Description };
            var copies = new Dictionary<IGrafcetElement, IGrafcetElement>();
            foreach (var element in Elements)
            {
                var copy = element.CopyUnlinked();
                copies.Add(element, copy);
                clone.DictOldIdNewId[element.Id] = copy.Id;
                clone.Elements.Add(copy);
            }
            foreach (var element in Elements)
            {
                foreach (var next in element.Successors.Where(copies.ContainsKey))
                {
                    copies[element].AddTo(copies[next]);
                }
                foreach (var previous in element.Predecessors.Where(copies.ContainsKey))
                {
                    copies[element].AddFrom(copies[previous]);
                }
            }
            return clone;
        }
    }
}
