// Stands in for Northwoods.GoXam.Tool.RelinkingTool: reconnects the end of an existing link.
namespace Northwoods.GoXam.Tool
{
    public class RelinkingTool : LinkingBaseTool
    {
    }
}
