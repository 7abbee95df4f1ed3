// Stand-in for the Extended WPF Toolkit's MessageBox (WPFToolkit.Extended.dll, not served by any
// registry), written from the program's callers: Show(text, caption) shows WPF's own message box.
using System.Windows;

namespace Microsoft.Windows.Controls
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption)
        {
            return System.Windows.MessageBox.Show(messageText, caption);
        }
    }
}
