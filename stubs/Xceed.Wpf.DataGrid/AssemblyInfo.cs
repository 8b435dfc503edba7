// Stands in for the XAML namespace mapping of Xceed's DataGrid for WPF.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
