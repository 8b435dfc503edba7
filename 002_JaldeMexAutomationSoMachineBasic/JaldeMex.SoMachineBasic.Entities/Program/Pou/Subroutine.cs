/*
 * Gives an IL/Ladder unit a subroutine number that listeners can watch, held in one field behind a
 * notifying property.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// An IL/Ladder unit called by its subroutine number (%SRn).
    /// </summary>
    public class Subroutine : IlLadderPou
    {
        private int _number;

        public int Number
        {
            get { return _number; }
            set
            {
                // Skips the notification when the number is unchanged, so assigning 3 over 3
                // raises nothing.
                if (_number != value)
                {
                    _number = value;
                    OnPropertyChanged("Number");
                }
            }
        }
    }
}
