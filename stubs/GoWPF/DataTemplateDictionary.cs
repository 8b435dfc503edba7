// Stands in for Northwoods.GoXam.DataTemplateDictionary: node templates keyed by node category.
using System.Windows;

namespace Northwoods.GoXam
{
    public class DataTemplateDictionary : ResourceDictionary
    {
    }
}
