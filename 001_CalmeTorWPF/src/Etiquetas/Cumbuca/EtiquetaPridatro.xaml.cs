/*
 * A WPF window collects a producer, a GGN, a harvest date, a packaging and a quantity, then sends
 * one label layout to an Argox printer in PPLA. Window_Loaded fills the producer and packaging
 * lists. The selection handlers write lblGgn and lblCodeL, and these texts, with
 * _embalagemSelecionada, are the state btnImprimir_Click checks before it saves the margin and
 * calls ImprimirLayout. ImprimirLayout builds an Etiqueta from the margin and quantity, sets up
 * the printer, and adds a rotated stack of text lines, a fixed text line and a Code 128 barcode
 * before printing. The producer handler calls the date handler directly, so the L code is
 * recomputed after either change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.WPF.Utils;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaPridatro.xaml
    /// </summary>
    public partial class EtiquetaPridatro : System.Windows.Window
    {
        #region Variáveis

        /// <summary>
        /// Replaced with a new instance on every print; only ImprimirLayout uses it.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _listEmbalagens;
        /// <summary>
        /// Set only by cbEmbalagem_SelectionChanged and null until a packaging is chosen;
        /// ImprimirLayout reads DescricaoPridatro and EanPridatro from it.
        /// </summary>
        private Embalagem _embalagemSelecionada;

        #endregion

        #region Métodos

        private void ImprimirLayout()
        {
            // These two conversions run before the try block, so a failure here is not caught by
            // the message box below. The margin text comes from the slider binding, which snaps to
            // whole steps of 1, and btnImprimir_Click refuses a non-numeric quantity.
            etiqueta = new Etiqueta(280, 300, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            // Enum.Parse throws when the stored port name matches no ImpressoraPorta member, and
            // because this line sits outside the try, that exception is not shown in the message
            // box.
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;

                    // Any method other than "PPLA" still gets a PPLA printer, but on USB
                    // regardless of the configured port; an invalid port name has already failed
                    // above.
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                        break;
                }

                // Media, unit, speed and density settings are sent and stored images and memory
                // are cleared before any label content is added below.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // The block starts with the packaging description at X 5, Y 130, and each
                // AdicionaVerticalmente appends one more line in order: origin, weight, class, GGN
                // and L code; the second argument is that line's vertical offset.
                var img = new Imagem();

                img.CriarTexto(_embalagemSelecionada.DescricaoPridatro, new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Bold), 1, 1);
                img.X = 5;
                img.Y = 130;
                img.AdicionaVerticalmente(new Imagem("Ursprung: Brasilien", new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Regular), 1, 1), -8);
                img.AdicionaVerticalmente(new Imagem("Fullgewicht:", new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Regular), "500g", new System.Drawing.Font("Arial", 30, System.Drawing.FontStyle.Bold), 1, 1), -13);
                img.AdicionaVerticalmente(new Imagem("Klasse: ", new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Regular), "l", new System.Drawing.Font("Arial", 32, System.Drawing.FontStyle.Bold), 1, 1), -38);
                // lblGgn and lblCodeL are non-empty here, because btnImprimir_Click checks both
                // before calling this method.
                img.AdicionaVerticalmente(new Imagem("GGN " + lblGgn.Text, new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular), 1, 1), -40);
                img.AdicionaVerticalmente(new Imagem("L " + lblCodeL.Text, new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular), 1, 1), -40);

                // The whole stacked block is rotated 90 degrees and saved before it is handed to
                // the printer.
                img.rotacionarImagem(90);
                img.SalvarImagem();

                impressora.ImprimirImagem(img);

                impressora.ImprimirTexto(10, 10, 0, 5, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "01", "Packed for Northgate Fruit Import GmbH, Hafenweg 1 D-00000 Beispielstadt", false);

                // btnImprimir_Click guarantees at least 7 characters, so the substring cannot
                // fail. For an EanPridatro of "4061234567890", "4061234" is encoded as Code 128 subset
                // B.
                var cb = new ElementoCb(50, 120, 68, Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 3, _embalagemSelecionada.EanPridatro.Substring(0, 7), CodigoBarra.Caractere);
                impressora.ImprimirBarras(cb);

                // Sends the job once the image, the text line and the barcode have all been added.
                impressora.Imprimir();
            }
            catch (Exception x)
            {
                // Only failures from printer creation through printing reach this box, and the
                // window stays open afterwards.
                System.Windows.MessageBox.Show(x.Message, "CalmeTor");
            }
        }

        #endregion

        #region Eventos

        public EtiquetaPridatro()
        {
            InitializeComponent();

            // The white image is the default until cbEmbalagem_SelectionChanged picks one by
            // packaging.
            image1.Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/CalmeTor;component/Images/Pridatro White.jpg"));
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores();
            cbProdutor.ItemsSource = _listProdutores;
            // Setting SelectedItem raises cbProdutor_SelectionChanged, which fills the GGN list
            // and runs the date handler; the date is only set below, so the L code is computed
            // once it is.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer can be changed only when the setting allows it or the last login was
            // "operador"; otherwise the combo shows the configured producer but ignores clicks and
            // focus.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("operador");

            // Raises dtColheita_SelectedDateChanged, which computes the L code when a producer is
            // selected and otherwise prompts for one.
            dtColheita.SelectedDate = DateTime.Today;
            // Restores the margin saved by the previous print.
            sldMargem.Value = Margens.Default.CumbucaPridatro;

            // Only active packagings flagged for Pridatro are offered, sorted by name.
            _listEmbalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Ativo && x.EmbalagemPridatro).OrderBy(x => x.Nome).ToList();
            cbEmbalagem.ItemsSource = _listEmbalagens;
        }

        private void btnSair_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbProdutor_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            if (produtor != null)
            {
                cbGgn.ItemsSource = produtor.Ggns;
            }
            else
            {
                // With no producer there is no GGN list, and both derived texts are emptied.
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
                lblCodeL.Text = "";
            }
            // The L code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbGgn_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Ggn ggn = cbGgn.SelectedItem as Ggn;
            if (ggn != null)
            {
                lblGgn.Text = ggn.Numero;
            }
            else
            {
                lblGgn.Text = "";
            }
        }

        private void dtColheita_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The handler is also called directly from cbProdutor_SelectionChanged with null
            // arguments; e is never read, so that call behaves like a date change.
            if (dtColheita.SelectedDate != null)
            {
                // On rejection the date is reset to null. That fires this handler again, and the
                // null check above empties the L code.
                if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                {
                    // The L code is derived from the harvest date, the exporter's Sigla and the
                    // producer's Codigo.
                    if (cbProdutor.SelectedItem is Produtor)
                        lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, (cbProdutor.SelectedItem as Produtor).Exportador.Sigla, (cbProdutor.SelectedItem as Produtor).Codigo);
                    else
                        System.Windows.MessageBox.Show("Selecione um produtor!");
                }
                else
                {
                    System.Windows.MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    dtColheita.SelectedDate = null;
                }
            }
            else
                lblCodeL.Text = "";
        }

        private void btnLimpar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing the date also clears the L code through its handler, and clearing the GGN
            // selection empties lblGgn via its handler.
            dtColheita.SelectedDate = null;
            cbGgn.SelectedItem = null;
            lblCodeL.Text = "";
        }

        private void btnImprimir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The L code, GGN text, packaging and quantity must all be present, or only the
            // generic message is shown.
            if (!string.IsNullOrEmpty(lblCodeL.Text) && !string.IsNullOrEmpty(lblGgn.Text) && _embalagemSelecionada != null && txtQuantidade.Value != null)
            {
                // The 7-character minimum matches the Substring(0, 7) that ImprimirLayout takes
                // for the barcode.
                if (string.IsNullOrEmpty(_embalagemSelecionada.DescricaoPridatro) || string.IsNullOrEmpty(_embalagemSelecionada.EanPridatro) || _embalagemSelecionada.EanPridatro.Length < 7)
                {
                    System.Windows.MessageBox.Show("Embalagem sem descrição ou EAN inválido!", "CalmeTor");
                    return;
                }
                // The margin is saved before printing, so it is kept even when the print fails.
                Margens.Default.CumbucaPridatro = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                ImprimirLayout();
            }
            else
            {
                System.Windows.MessageBox.Show("Verifique os dados!");
            }
        }

        private void btnMenosMargem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each click moves the slider by one; lblMargem follows through its binding.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }
        private void cbEmbalagem_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The as cast gives null when nothing is selected; lblEmbalagem then keeps its last
            // text while the image falls back to white.
            _embalagemSelecionada = cbEmbalagem.SelectedItem as Embalagem;

            if (_embalagemSelecionada != null)
            {
                lblEmbalagem.Text = _embalagemSelecionada.DescricaoPridatro;
            }

            // The red image is chosen only on an exact, case-sensitive match of this description;
            // every other packaging, or none, shows the white one.
            if (_embalagemSelecionada != null && _embalagemSelecionada.DescricaoPridatro == "Crimson Seedless")
            {
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/CalmeTor;component/Images/Pridatro Red.jpg"));
            }
            else
            {
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/CalmeTor;component/Images/Pridatro White.jpg"));
            }
        }

        #endregion
    }
}
