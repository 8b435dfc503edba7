// Stands in for Northwoods.GoXam.DiagramEventArgs: data of a diagram event.
using System.Windows;

namespace Northwoods.GoXam
{
    public class DiagramEventArgs : RoutedEventArgs
    {
        public Part Part { get; set; }
    }
}
