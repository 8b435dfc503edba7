/*
 * Holds an element's rectangle and name, and every setter raises PropertyChanged with the
 * property's name, even when the value is unchanged. ResizeObjet moves edges through those setters
 * so bound views are notified. ToModel copies the state into a KP_Element with the type as its
 * enum name.
 */
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items
{
    /// <summary>
    /// An element placed on a display page: its kind, name and rectangle.
    /// </summary>
    public class DisplayGraphicsBaseViewModel : INotifyPropertyChanged
    {
        private int _left;
        private int _top;
        private int _width;
        private int _height;
        private string _name;

        public DisplayGraphicsBaseViewModel(ToolsType type)
        {
            Type = type;
            _name = type.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ToolsType Type { get; private set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; Raise("Name"); }
        }

        public int Left
        {
            get { return _left; }
            set { _left = value; Raise("Left"); }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; Raise("Top"); }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; Raise("Width"); }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; Raise("Height"); }
        }

        /// <summary>
        /// Resizes by a drag of one of the eight handles, numbered clockwise from the top-left
        /// corner (1) to the left side (8); an element keeps at least 1 by 1.
        /// </summary>
        public void ResizeObjet(int dX, int dY, int handleNumber)
        {
            // Handles 1, 2 and 3 touch the top edge, 3, 4 and 5 the right, 5, 6 and 7 the bottom,
            // and 7, 8 and 1 the left; any other number changes nothing.
            bool left = handleNumber == 1 || handleNumber == 7 || handleNumber == 8;
            bool right = handleNumber >= 3 && handleNumber <= 5;
            bool top = handleNumber >= 1 && handleNumber <= 3;
            bool bottom = handleNumber >= 5 && handleNumber <= 7;
            // Moving the left edge shifts Left and shrinks Width by the same dX so the right edge
            // stays put: Left 10, Width 50 and dX 20 give Left 30, Width 30. A drag that would
            // leave less than 1 is ignored, not clamped.
            if (left && Width - dX >= 1)
            {
                Left += dX;
                Width -= dX;
            }
            if (right && Width + dX >= 1)
            {
                Width += dX;
            }
            if (top && Height - dY >= 1)
            {
                Top += dY;
                Height -= dY;
            }
            if (bottom && Height + dY >= 1)
            {
                Height += dY;
            }
        }

        public KP_Element ToModel()
        {
            return new KP_Element { Type = Type.ToString(), Name = Name, Left = Left, Top = Top, Width = Width, Height = Height };
        }

        protected void Raise(string propertyName)
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler is removed meanwhile.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
