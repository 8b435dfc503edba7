// Stands in for Northwoods.GoXam.Tool.DiagramTool: a mouse tool of a diagram, started and stopped by the diagram.
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public abstract class DiagramTool : FrameworkElement
    {
        private Diagram _diagram;

        public Diagram Diagram
        {
            get { return _diagram; }
            internal set
            {
                _diagram = value;
                if (value != null && ReadLocalValue(DataContextProperty) == DependencyProperty.UnsetValue)
                {
                    SetBinding(DataContextProperty, new System.Windows.Data.Binding("DataContext") { Source = value });
                }
            }
        }

        public Point StartPoint { get; internal set; }

        public bool Active { get; private set; }

        public virtual bool CanStart()
        {
            return Diagram != null;
        }

        public virtual void DoStart()
        {
            Active = true;
        }

        public virtual void DoStop()
        {
            Active = false;
        }

        public virtual void DoDeactivate()
        {
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
            DoStop();
        }
    }
}
