/*
 * WPF application class whose only constructor is empty and adds nothing.
 */
namespace CalmeTor.WPF
{
    public class App : System.Windows.Application
    {
        public App()
        {
        }
    }
}
