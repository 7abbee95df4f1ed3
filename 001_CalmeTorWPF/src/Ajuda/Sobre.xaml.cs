using System.Reflection;

namespace CalmeTor.WPF.Ajuda
{
    /// <summary>
    /// Janela "Sobre": nome do programa e versão.
    /// </summary>
    public partial class Sobre
    {
        public Sobre()
        {
            InitializeComponent();
            lblVersao.Content = "Versão " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
