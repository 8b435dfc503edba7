// Stands in for Northwoods.GoXam.Model.UndoManager: the model's undo history (kept empty: no caller records edits).
namespace Northwoods.GoXam.Model
{
    public class UndoManager
    {
    }
}
