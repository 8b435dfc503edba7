// Stands in for Northwoods.GoXam.SpotPanel: a panel that overlays its children on a node (plain Grid layout here).
using System.Windows.Controls;

namespace Northwoods.GoXam
{
    public class SpotPanel : Grid
    {
    }
}
