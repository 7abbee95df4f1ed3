// Stand-in for the WPF Toolkit (WPFToolkit.dll), which no registry serves: only the controls the
// program's XAML uses, each handing on to WPF's own control of the same name.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid { }

    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }

    public class DataGridCheckBoxColumn : System.Windows.Controls.DataGridCheckBoxColumn { }

    public class DatePicker : System.Windows.Controls.DatePicker { }
}
