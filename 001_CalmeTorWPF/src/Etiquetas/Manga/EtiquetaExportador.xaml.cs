/*
 * A WPF window for editing and printing an exporter label with acronym, name, address, email,
 * telefax and two optional extra lines. Window_Loaded fills the text boxes from saved settings.
 * Each TextChanged handler copies its box into a preview label. Print validates with ChecarDados,
 * saves the boxes back to settings, then calls ImprimirLayout. ImprimirLayout prints the preview
 * labels' contents rather than the boxes, so it relies on the TextChanged handlers having run
 * first. Both printer fields are rebuilt on every print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

using Microsoft.Win32;
using CalmeTor.WPF;
using CalmeTor.Data.Entidades;

namespace CalmeTor.WPF.Etiquetas.Manga
{
    /// <summary>
    /// Interaction logic for EtiquetaExportador.xaml
    /// </summary>
    public partial class EtiquetaExportador : Window
    {
        CalmeTor.Impressora.Argox.ImpressoraPpla impressora;
        CalmeTor.Impressora.Elementos.Etiqueta etiqueta;

        IList<Produtor> _listProdutores;
        IList<Embalagem> _embalagens;

        private void ImprimirLayout()
        {
            // The margin comes from lblMargem's text and the copy count from txtQuantidade's text.
            // These conversions and Enum.Parse run before the try below, so their exceptions are
            // not shown in the message box.
            etiqueta = new CalmeTor.Impressora.Elementos.Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Polegadas);
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, porta);
                        break;
                    // Any method other than "PPLA" still gets the PPLA builder, but on
                    // ImpressoraPorta.Nenhuma instead of the configured port.
                    default:
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, ImpressoraPorta.Nenhuma);
                        break;
                }

                // All setup calls run before the first ImprimirTexto, and Imprimir runs last,
                // after every field.
                impressora.SensorTipo(ImpressoraSensor.Continuo, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Unidade.Polegadas;
                impressora.SetarUnidade(Unidade.Polegadas);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // Each offset becomes 20 when its optional line is printed, and every later line
                // moves 20 units lower.
                int deslocamentoNomeCont = 0, deslocamentoEnderecoCont = 0;

                // Fixed rows: the acronym is at y=150 and the name at y=135. The lines below start
                // at 120 and step down by 15 when no optional line is present.
                impressora.ImprimirTexto(10, 150, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "04", lblSigla.Content.ToString());
                impressora.ImprimirTexto(10, 135, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "03", lblNome.Content.ToString());

                if (!String.IsNullOrEmpty(txtNomeCont.Text))
                {
                    deslocamentoNomeCont = 20;
                    impressora.ImprimirTexto(10, 120, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "05", lblNomeCont.Content.ToString());
                }

                // Example: with both optional lines filled, NomeCont is at 120, the address at
                // 100, EnderecoCont at 85, the email at 65 and the telefax at 50. With neither
                // filled, they fall at 120, 105 and 90.
                impressora.ImprimirTexto(10, 120 - deslocamentoNomeCont, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "02", lblEndereco.Content.ToString());

                // Whether an optional line is printed depends on its text box, but the printed
                // text comes from its label.
                if (!String.IsNullOrEmpty(txtEnderecoCont.Text))
                {
                    deslocamentoEnderecoCont = 20;
                    impressora.ImprimirTexto(10, 105 - deslocamentoNomeCont, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "06", lblEnderecoCont.Content.ToString());
                }

                impressora.ImprimirTexto(10, 105 - deslocamentoNomeCont - deslocamentoEnderecoCont, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "01", lblEmail.Content.ToString());
                impressora.ImprimirTexto(10, 90 - deslocamentoNomeCont - deslocamentoEnderecoCont, 10, 12, FonteNomes.SansSerifBold, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "00", lblTelefax.Content.ToString());
                impressora.Imprimir();
            }
            catch(Exception ex)
            {
                // Errors raised after the port is parsed, including from the printer calls, end up
                // only as a message box. Nothing is rethrown.
                System.Windows.MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        public EtiquetaExportador()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active producers are offered in the combo box.
            _listProdutores = CalmeTor.Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = CalmeTor.Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The combo box takes clicks and focus only when PodeMudarProdutor is set or the last
            // login equals one specific name. Otherwise the saved producer is shown but cannot be
            // changed.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor  || Configuracoes.Default.LoginUltimo.Equals("usuario.exemplo");

            // Setting these boxes raises their TextChanged handlers, which fills the preview
            // labels before any print.
            sldMargem.Value = Margens.Default.MangaExportador;
            txtSigla.Text = MangaExportador.Default.Sigla;
            txtNome.Text = MangaExportador.Default.Nome;
            txtEndereco.Text = MangaExportador.Default.Endereco;
            txtEmail.Text = MangaExportador.Default.Email;
            txtTelefax.Text = MangaExportador.Default.Telefax;
            txtEnderecoCont.Text = MangaExportador.Default.EnderecoCont;
            txtNomeCont.Text = MangaExportador.Default.NomeCont;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (ChecarDados())
            {
                // Convert.ToInt32 rounds the slider's double to the nearest whole number, ties to
                // even, so 2.5 gives 2 and 3.5 gives 4.
                Margens.Default.MangaExportador = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                MangaExportador.Default.Sigla = txtSigla.Text;
                MangaExportador.Default.Nome = txtNome.Text;
                MangaExportador.Default.Endereco = txtEndereco.Text;
                MangaExportador.Default.Email = txtEmail.Text;
                MangaExportador.Default.Telefax = txtTelefax.Text;
                MangaExportador.Default.NomeCont = txtNomeCont.Text;
                MangaExportador.Default.EnderecoCont = txtEnderecoCont.Text;
                // Settings are saved before printing, so the entries persist even if the print
                // then fails.
                MangaExportador.Default.Save();
                // At this point ChecarDados has confirmed that the address, email and telefax are
                // filled.
                ImprimirLayout();
            }
            else
            {
                System.Windows.MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");  
            }
        }

        /// <summary>
        /// Only address, email, phone and the quantity are required. Acronym, name and the extra
        /// lines may be empty.
        /// </summary>
        private bool ChecarDados()
        {
            if(String.IsNullOrEmpty(txtEndereco.Text) || String.IsNullOrEmpty(txtEmail.Text) || String.IsNullOrEmpty(txtTelefax.Text) || txtQuantidade.Value == null)
                return false;
            return true;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing a box that held text raises its TextChanged handler, which overwrites these
            // labels. The address label ends up empty, while email and telefax keep their
            // prefixes. The acronym, name and optional lines are left as they are.
            lblEndereco.Content = "Endereço: ";
            lblEmail.Content = "Email: ";
            lblTelefax.Content = "Telefax: ";

            txtEndereco.Text = "";
            txtEmail.Text = "";
            txtTelefax.Text = "";
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Slider limits are not set here, so any clamping depends on the slider's own range.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void txtEndereco_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike email and telefax, the address label gets no prefix, so the printed address
            // line is the raw text.
            lblEndereco.Content = txtEndereco.Text;
        }

        private void txtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The "Email: " prefix is part of the label content and is printed with it.
            lblEmail.Content = "Email: " + txtEmail.Text;
        }

        private void txtTelefax_TextChanged(object sender, TextChangedEventArgs e)
        {
            // As with email, the "Telefax: " prefix is printed together with the number.
            lblTelefax.Content = "Telefax: " + txtTelefax.Text;
        }

        private void txtSigla_TextChanged(object sender, TextChangedEventArgs e)
        {
            lblSigla.Content = txtSigla.Text;
        }

        private void txtNome_TextChanged(object sender, TextChangedEventArgs e)
        {
            lblNome.Content = txtNome.Text;
        }

        private void txtNomeCont_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This label supplies the printed NomeCont line, at y=120 when present.
            lblNomeCont.Content = txtNomeCont.Text;
        }

        private void txtEnderecoCont_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This label supplies the printed EnderecoCont line. Its height depends on whether
            // NomeCont is also present.
            lblEnderecoCont.Content = txtEnderecoCont.Text;
        }

    }
}
