// Stands in for Northwoods.GoXam's LinkRouting and LinkCurve: how a link's route is drawn.
namespace Northwoods.GoXam
{
    public enum LinkRouting
    {
        Normal,
        Orthogonal,
        AvoidsNodes
    }

    public enum LinkCurve
    {
        None,
        JumpOver,
        JumpGap,
        Bezier
    }
}
