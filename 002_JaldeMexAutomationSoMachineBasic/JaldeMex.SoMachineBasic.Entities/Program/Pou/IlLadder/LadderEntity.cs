using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// One element of a ladder rung: its kind, its cell, its wiring and its operand.
    /// </summary>
    public class LadderEntity : BaseEntity
    {
        private int _row;
        private int _column;
        private Connections _connections;
        private string _descriptor;

        public LadderEntity()
        {
        }

        /// <summary>
        /// A copy of <paramref name="source"/> (kind, cell, wiring, operand) with the id given, or a
        /// new id when none is given.
        /// </summary>
        public LadderEntity(LadderEntity source, System.Guid? id)
        {
            ElementType = source.ElementType;
            _row = source.Row;
            _column = source.Column;
            _connections = source.Connections;
            _descriptor = source.Descriptor;
            if (id.HasValue)
            {
                Id = id.Value;
            }
        }

        public ProgramElementTypes ElementType { get; set; }

        public int Row
        {
            get { return _row; }
            set { _row = value; OnPropertyChanged("Row"); }
        }

        public int Column
        {
            get { return _column; }
            set { _column = value; OnPropertyChanged("Column"); }
        }

        public Connections Connections
        {
            get { return _connections; }
            set { _connections = value; OnPropertyChanged("Connections"); }
        }

        /// <summary>The sides through which the element is wired.</summary>
        public Connections ChosenConnection
        {
            get { return Connections; }
        }

        /// <summary>
        /// The operand (address or symbol) of a contact or coil.
        /// </summary>
        public string Descriptor
        {
            get { return _descriptor; }
            set { _descriptor = value; OnPropertyChanged("Descriptor"); }
        }

        /// <summary>True once the element has been marked as changed by <see cref="ForceDirty"/>.</summary>
        public bool IsDirty { get; private set; }

        /// <summary>Marks the element changed though none of its values moved (a line drawn over it).</summary>
        public void ForceDirty()
        {
            IsDirty = true;
            OnPropertyChanged("IsDirty");
        }

        public LadderEntity Clone()
        {
            return new LadderEntity { Id = Id, ElementType = ElementType, Row = Row, Column = Column, Connections = Connections, Descriptor = Descriptor };
        }
    }
}
