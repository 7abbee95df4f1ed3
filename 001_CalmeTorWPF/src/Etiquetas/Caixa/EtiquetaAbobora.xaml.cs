/*
 * A WPF window for filling in a box label (variety, calibre, packing date, producer, exporter,
 * GGN, position) and sending it to a PPLA label printer. Selection handlers copy each choice into
 * preview TextBlocks and labels. ImprimirLayout later reads those same controls back when it
 * builds the printed elements, so the preview and the printout share that text. Window_Loaded must
 * run first because it fills the combo sources and sets the initial producer and date, which
 * trigger their handlers. Printing saves the slider margin to Margens.Default before building the
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Caixa
{
    /// <summary>
    /// Interaction logic for EtiquetaAbobora.xaml
    /// </summary>
    public partial class EtiquetaAbobora : Window
    {
        /// <summary>
        /// Only producers marked Ativo; used as cbProdutor's item source.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Producer currently chosen in cbProdutor, or null when the selection is not a Produtor.
        /// </summary>
        private Produtor _produtor;
        /// <summary>
        /// Only active varieties; used as cbVariedade's item source.
        /// </summary>
        private IList<Variedade> _variedades;
        private Variedade _variedade;
        /// <summary>
        /// Margin of lblSiglaCalibre as laid out in XAML, captured on load so
        /// cbCalibre_SelectionChanged can restore it after moving the label for long siglas.
        /// </summary>
        private Thickness _margemSiglaCalibre;

        public EtiquetaAbobora()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtGgn.Visibility = Visibility.Visible;
            cbGgn.Visibility = Visibility.Visible;
            // Captured before any calibre is chosen, so it holds the layout margin rather than the
            // shifted one.
            _margemSiglaCalibre = lblSiglaCalibre.Margin;
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            _variedades = Fachada.Fachada.ObterTodasVariedades().Where(x => x.Ativo).ToList();
            cbVariedade.ItemsSource = _variedades;
            cbProdutor.ItemsSource = _listProdutores;
            // The producer fetched for the configured id becomes the selection; when it matches a
            // list item, cbProdutor_SelectionChanged fires and fills the producer code, exporter
            // and GGN list.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer combo stays visible but cannot be clicked or focused unless the
            // settings allow changing producer or the last login was "operador".
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("operador");
            // Setting the date runs dtEmbalamento_SelectedDateChanged, so the day-of-year and year
            // labels are filled on load if Trava accepts today.
            dtEmbalamento.SelectedDate = DateTime.Today;
            // Restores the margin saved by the last print.
            sldMargem.Value = Margens.Default.CaixaEuropa;
        }

        /// <summary>
        /// The calibre's tooltip text is shown as its sigla; when the selected item has no Content,
        /// the sigla is cleared instead.
        /// </summary>
        private void cbCalibre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = cbCalibre.SelectedItem as ComboBoxItem;

            if (item.Content != null)
            {
                lblSiglaCalibre.Text = item.ToolTip.ToString();

                // Siglas of four or more characters move to a fixed margin (left 105, top 115);
                // one of three or fewer characters goes back to the XAML margin.
                if (lblSiglaCalibre.Text.Length > 3)
                {
                    lblSiglaCalibre.Margin = new Thickness { Left = 105, Top = 115 };
                }
                else
                    lblSiglaCalibre.Margin = _margemSiglaCalibre;
            }
            else
                lblSiglaCalibre.Text = "";
        }

        /// <summary>
        /// Shows the selected GGN's Numero; a cleared selection (index -1 from btnLimpar) empties
        /// the label, which also stops the GGN lines from printing.
        /// </summary>
        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = cbGgn.SelectedItem as Ggn;

            if (item != null)
                lblGgn.Text = item.Numero;
            else
                lblGgn.Text = "";
        }

        /// <summary>
        /// Fills the day-of-year and year labels from the chosen date after Trava.DataValida
        /// approves it.
        /// </summary>
        private void dtEmbalamento_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dtEmbalamento.SelectedDate != null)
            {
                var data = dtEmbalamento.SelectedDate.Value;
                if (Trava.DataValida(data.Date))
                {
                    // Day of year padded to three digits, e.g. the 32nd day of the year becomes
                    // "032".
                    lblQtdDiasDecorridos.Content = dtEmbalamento.SelectedDate.Value.DayOfYear.ToString("D3");
                    // The content is already three characters, so this copies the whole padded day
                    // count.
                    lblQtdDias.Text = lblQtdDiasDecorridos.Content.ToString().Substring(0, 3);
                    lblAno.Text = dtEmbalamento.SelectedDate.Value.Year.ToString();
                }
                else
                {
                    MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    // Clearing the date re-enters this handler with no date, which empties all
                    // three labels.
                    dtEmbalamento.SelectedDate = null;
                }
            }
            else
            {
                lblQtdDiasDecorridos.Content = "";
                lblQtdDias.Text = "";
                lblAno.Text = "";
            }
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clearing the GGN and date here triggers their handlers, which also empty the GGN,
        /// day-count and year labels. The producer, variety and calibre choices are left as they
        /// are.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            cbGgn.SelectedIndex = -1;
            dtEmbalamento.SelectedDate = null;
            lblSiglaCalibre.Text = "";
            lblGgn.Text = "";
        }

        /// <summary>
        /// A null selection leaves the previous producer labels and GGN list in place.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _produtor = cbProdutor.SelectedItem as Produtor;
            if (_produtor != null)
            {
                // Producer code padded to three digits, e.g. 7 gives "007".
                lblCodProdutor.Text = _produtor.Codigo.ToString("D3");
                // Exporter shown as sigla, dash, three-digit code, e.g. sigla "AB" with code 12
                // gives "AB-012".
                lblExportador.Text = string.Format("{0}-{1}", _produtor.Exportador.Sigla, _produtor.Exportador.Codigo.ToString("D3"));
                // GGN choices depend on the producer, so changing producer replaces the list cbGgn
                // offers.
                cbGgn.ItemsSource = _produtor.Ggns;
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // A label cannot print without a packing date, because the day-count and year fields
            // come from it.
            if (!dtEmbalamento.SelectedDate.HasValue)
            {
                MessageBox.Show("Necessário selecionar data!", "CalmeTor");
                return;
            }

            // The slider value is rounded to an integer and saved before printing, so the next
            // window opens with the same margin.
            Margens.Default.CaixaEuropa = Convert.ToInt32(sldMargem.Value);
            Margens.Default.Save();
            ImprimirLayout();
        }

        /// <summary>
        /// Steps the margin by one; the slider keeps the value within its own minimum and maximum.
        /// </summary>
        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The variety name is shown in lblEmbalagem, which is printed as the embalagem text
            // element.
            _variedade = cbVariedade.SelectedItem as Variedade;
            if (_variedade != null)
            {
                lblEmbalagem.Text = _variedade.Nome;
            }
        }

        /// <summary>
        /// Copies the chosen position's content into lblPosicao, which is printed as element "30".
        /// </summary>
        private void cbPosicao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = cbPosicao.SelectedItem as ComboBoxItem;
            lblPosicao.Text = cbi.Content.ToString();
        }

        private void ImprimirLayout()
        {
            // The port name is parsed before the try block, so a setting that names no
            // ImpressoraPorta member throws out of this method instead of reaching the message
            // box.
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            ImpressoraPpla impressora;

            try
            {
                // Margin comes from lblMargem's text minus 10, e.g. 25 gives 15. Quantity comes
                // from txtQuantidade. A non-numeric value in either throws and is shown by the
                // catch below.
                var etiqueta = new Etiqueta(400, 300, Convert.ToInt32(lblMargem.Text) - 10, Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                var metodo = Configuracoes.Default.ImpressoraMetodo;

                // Only the "PPLA" setting uses the configured port; any other method value falls
                // back to LPT1 with the same options.
                switch (metodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.LPT1, true, 10, Unidade.Milimetros);
                        break;
                }

                // Printer setup (sensor, gap, backfeed, centring, units, speed, density) is sent
                // before any element so it applies to the whole job.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);

                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;
                // Stored images and memory are cleared before elements are added.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                impressora.SetarLogica(Logica.Ou);

                // Code 39 barcode whose data is "B" followed by the text of lblCodBarra.
                var elementoCodBarra = new ElementoCb(85, 15, 72, Orientacao.ZeroGraus, TipoCodigoBarra.Code39, 3, "B" + lblCodBarra.Text, CodigoBarra.Normal);
                // Each Texto takes its text from a window control, so the printout shows whatever
                // the preview shows at the moment of printing.
                var elementoVariedade = new Texto(29, 84, 22, 48, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", txbVariedade.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoEmbalagem = new Texto(29, 104, 22, 324, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "02", lblEmbalagem.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoCor = new Texto(28, 140, 15, 52, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "03", txbCor.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoCalibre1 = new Texto(144, 128, 15, 21, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "04", txbCalibre1.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoCalibre2 = new Texto(136, 140, 15, 35, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", txbCalibre2.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoQtdDias = new Texto(237, 140, 15, 18, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "07", txbQtdDias.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoAno = new Texto(347, 140, 15, 31, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", txbAno.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoSiglaCor = new Texto(47, 156, 19, 11, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", lblSiglaCor.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoSiglaCalibre = new Texto(142, 156, 19, 22, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblSiglaCalibre.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoSiglaQtdDias = new Texto(235, 156, 19, 27, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "12", lblQtdDias.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoSiglaAno = new Texto(347, 156, 19, 36, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "13", lblAno.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoTxbProdutor = new Texto(28, 186, 15, 55, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "16", txbProdutor.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoTxbExportador = new Texto(119, 186, 15, 65, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", txbExportador.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoNumeroProdutor = new Texto(35, 196, 29, 39, 18, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "18", lblCodProdutor.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoNumeroExportador = new Texto(190, 200, 24, 85, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", lblExportador.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoTxbGgn = new Texto(29, 227, 15, 30, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "23", txbGgn.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoGgn = new Texto(60, 227, 15, 91, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "25", lblGgn.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoNumeroVariedade = new Texto(30, 250, 36, 108, 24, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "27", lblCodProduto.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoSiglaVar = new Texto(166, 240, 56, 66, 36, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "28", lblSiglaVariedade.Text, false, Dpi.Dpi203, false, false, false, false);
                var elementoRodaPe = new Texto(50, 255, 24, 86, 6, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "29", txbRodaPe.Text, true, Dpi.Dpi203, false, false, false, false);
                var elementoPosicao = new Texto(340, 240, 0, 0, 44, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "30", lblPosicao.Text, true, Dpi.Dpi203, false, false, false, false);

                // Alignments are applied after all elements exist, because each one positions an
                // element against another.
                elementoSiglaCalibre.Alinhar(elementoCalibre2, Alinhamento.CentroV);
                elementoNumeroExportador.Alinhar(elementoTxbExportador, Alinhamento.CentroV);

                // The 10-unit shift comes after Alinhar, so it is added to whatever X the
                // alignment left.
                elementoNumeroExportador.X += 10;

                impressora.ImprimirBarras(elementoCodBarra);
                impressora.ImprimirTexto(elementoVariedade);
                impressora.ImprimirTexto(elementoEmbalagem);
                impressora.ImprimirTexto(elementoCor);
                impressora.ImprimirTexto(elementoCalibre1);
                impressora.ImprimirTexto(elementoCalibre2);
                impressora.ImprimirTexto(elementoQtdDias);
                impressora.ImprimirTexto(elementoAno);
                impressora.ImprimirTexto(elementoSiglaCor);
                impressora.ImprimirTexto(elementoSiglaCalibre);
                impressora.ImprimirTexto(elementoSiglaQtdDias);
                impressora.ImprimirTexto(elementoSiglaAno);
                impressora.ImprimirTexto(elementoTxbProdutor);
                impressora.ImprimirTexto(elementoTxbExportador);
                impressora.ImprimirTexto(elementoNumeroProdutor);
                impressora.ImprimirTexto(elementoNumeroExportador);
                impressora.ImprimirTexto(elementoRodaPe);
                impressora.ImprimirTexto(elementoPosicao);
                // The GGN caption and number print only when a GGN is selected; without one, both
                // are left off the label.
                if (!String.IsNullOrEmpty(lblGgn.Text))
                {
                    impressora.ImprimirTexto(elementoTxbGgn);
                    impressora.ImprimirTexto(elementoGgn);
                }
                impressora.ImprimirTexto(elementoNumeroVariedade);
                impressora.ImprimirTexto(elementoSiglaVar);

                // Nothing is output until Imprimir is called, after all elements have been added.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Any error from building or printing the label is shown in a message box, and no
                // label is printed.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }
    }
}
