/*
 * A WPF window edits three fields of an Embalagem. The constructor copies the flag, description
 * and EAN into the controls. Save writes the controls back, sends the object to
 * Fachada.AtualizarEmbalagem and closes, while Cancel closes without touching the object.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using System.Windows;
using System.Windows.Controls;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interaction logic for EmbalagemPridatro.xaml
    /// </summary>
    public partial class EmbalagemPridatro : Window
    {
        /// <summary>
        /// After Save this holds whatever AtualizarEmbalagem returned, not the object passed in.
        /// </summary>
        public Embalagem embalagem;

        public EmbalagemPridatro(Embalagem embalagem)
        {
            InitializeComponent();

            this.embalagem = embalagem;

            chkEmbalagemPridatro.IsChecked = this.embalagem.EmbalagemPridatro;
            txtDescricaoPridatro.Text = this.embalagem.DescricaoPridatro;
            txtEanPridatro.Text = this.embalagem.EanPridatro;
        }


        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate checkbox is stored as false.
            this.embalagem.EmbalagemPridatro = chkEmbalagemPridatro.IsChecked ?? false;
            this.embalagem.DescricaoPridatro = txtDescricaoPridatro.Text;
            this.embalagem.EanPridatro = txtEanPridatro.Text;

            this.embalagem = Fachada.Fachada.AtualizarEmbalagem(this.embalagem);

            this.Close();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
