/*
 * A window for printing a 500 g package label. The operator picks an active producer, one of its
 * GGNs, a packaging and a harvest date, and the selection handlers write the derived texts
 * (variety, weight, barcode, GGN, code L) into on-screen labels. Those labels and the window's
 * text boxes are the only state passed from the handlers to printing. Clicking print runs
 * ChecarDados, saves the margin and then calls ImprimirLayout. ImprimirLayout configures the
 * printer, builds one image, one barcode, a box and the text elements from the screen values, and
 * sends a single print job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.WPF.Utils;
using Unidade = CalmeTor.Impressora.Enumeradores.Unidade;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaSelviTroGold.xaml
    /// </summary>
    public partial class EtiquetaSelviTroGold : Window
    {
        #region Propriedades
        /// <summary>
        /// Replaced by a new printer object on every print, so no printer setup carries over from
        /// one print to the next.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _embalagens;
        #endregion

        #region Construtores
        public EtiquetaSelviTroGold()
        {
            InitializeComponent();
        }
        #endregion

        #region Eventos
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Inactive producers are dropped, so a producer that is later deactivated stops
            // appearing in the list when the window next opens.
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();

            // Only active 500 g packagings with a non-empty EAN are offered, sorted by variety
            // name. A short EAN can still appear here, and ChecarDados later rejects it.
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer combo shows the configured producer. The operator can change it only
            // when the setting allows it or the last login matches that one name. Otherwise both
            // hit testing and focus are turned off, so neither mouse nor keyboard can change it.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor ||
                                                                 Configuracoes.Default.LoginUltimo.Equals("operador1");
            cbEmbalagem.ItemsSource = _embalagens;
            dtColheita.SelectedDate = DateTime.Today;

            // Restores the margin last saved by a successful print click.
            sldMargem.Value = Margens.Default.CumbucaCopacana;
        }
        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void cbProdutor_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cbProdutor.SelectedItem is Produtor)
            {
                // The GGN list always comes from the selected producer, so only that producer's
                // GGNs can be chosen.
                cbGgn.ItemsSource = (cbProdutor.SelectedItem as Produtor).Ggns;
            }
            else
            {
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // Code L depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }
        private void cbGgn_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cbGgn.SelectedItem is Ggn)
            {
                lblGgn.Text = "GGN: " + (cbGgn.SelectedItem as Ggn).Numero;
            }
            else
            {
                lblGgn.Text = "GGN:";
            }
        }
        /// <summary>
        /// Code L is shown only when there is a producer with an exporter and a date that
        /// Trava.DataValida accepts. Any other case leaves the label empty, and clearing it first
        /// keeps a stale code from staying on screen.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Produtor produtor = cbProdutor.SelectedItem as Produtor;
            lblCodeL.Text = "";

            if (produtor != null && produtor.Exportador != null)
            {
                if (dtColheita.SelectedDate != null)
                {
                    if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                        lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla,
                            produtor.Codigo);
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        // Clearing the date forces a new choice. The date check skips a null date,
                        // so clearing it triggers no second message.
                        dtColheita.SelectedDate = null;
                    }
                }
            }
        }
        private void cbEmbalagem_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cbEmbalagem.SelectedItem is Embalagem)
            {
                var embalagem = (cbEmbalagem.SelectedItem as Embalagem);

                // A variety name containing '/' is treated as mixed. For example, "X/Y" puts "X"
                // in the mixed label and "Y" in the main label. Any part after the second one is
                // dropped.
                var partedividida = embalagem.Variedade.Nome.Split('/');

                if (partedividida.Length > 1)
                {
                    lblEmbalagemMista.Text = partedividida[0];
                    lblEmbalagem.Text = partedividida[1];
                }
                else
                {
                    lblEmbalagem.Text = partedividida[0];
                    lblEmbalagemMista.Text = "";
                }
                // With the load filter in place this always reads "500g".
                lblPesoEmbalagem.Text = embalagem.Peso + "g";

                // The barcode text only holds EANs of at least 12 characters, the length the
                // barcode needs; a shorter one clears it.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                {
                    lblCodBarras.Text = embalagem.Ean;
                }
                else
                {
                    lblCodBarras.Text = "";
                }
            }
            else
            {
                lblEmbalagem.Text = "";
                lblPesoEmbalagem.Text = "";
                lblCodBarras.Text = "";
            }
        }
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (ChecarDados())
            {
                // The margin is saved only after validation passes, so a failed print attempt does
                // not change the stored margin.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                ImprimirLayout();
            }
            else
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");
            }
        }
        /// <summary>
        /// Every check runs even after one fails, and any single failure makes the result false. No
        /// producer check is needed, because a GGN can only be selected from a producer's list.
        /// </summary>
        private bool ChecarDados()
        {
            bool returnValue = true;

            if (cbEmbalagem.SelectedItem == null)
                returnValue = false;

            if (cbGgn.SelectedItem == null)
                returnValue = false;

            if (dtColheita.SelectedDate == null)
                returnValue = false;

            if (txtQuantidade.Value == null)
                returnValue = false;

            // Matches the 12-character rule in the packaging handler, because printing takes the
            // first 12 characters of this text for the barcode.
            if (lblCodBarras.Text.Length < 12)
                returnValue = false;

            return returnValue;
        }
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Producer, quantity and margin stay as they are, so the next label only needs
            // packaging, GGN and date.
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }
        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // A WPF Slider keeps Value between its Minimum and Maximum, so repeated clicks stop at
            // the limit.
            sldMargem.Value--;
        }
        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value++;
        }
        #endregion
        #region Métodos
        private void ImprimirLayout()
        {
            // Margin and quantity are read back as text and converted to integers.
            etiqueta = new Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                string metodo = Configuracoes.Default.ImpressoraMetodo;

                // Only the method "PPLA" uses the configured port. Any other method string still
                // builds a PPLA printer but on LPT1.
                switch (metodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.LPT1, true, 10, Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.Gap, 0); //0 mm

                impressora.TamanhoGap(3); //3 mm

                impressora.Backfeed(420);

                impressora.VerticalCenter(etiqueta.Altura);

                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                // Stored images are deleted and memory cleared before the new image is saved
                // further down, so SalvarImagem must stay after these calls.
                impressora.DeletarTodasImagens();

                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                #region Etiqueta

                #region Label das informações variadas
                // The variety and the six free-text lines are stacked into one image. Text is
                // placed top to bottom in the order of the AdicionaVerticalmente calls.
                var img = new Imagem();

                //Variedade
                if (string.IsNullOrEmpty(lblEmbalagemMista.Text))
                    img.CriarTexto(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold));
                else
                {
                    img.CriarTexto(lblEmbalagemMista.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold));
                    img.AdicionaVerticalmente(new Imagem(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold)));
                }
                img.Y = 5;

                //Flexíveis
                img.AdicionaVerticalmente(new Imagem(txbKernloseTrauben.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));
                img.AdicionaVerticalmente(new Imagem(txbPitloseDruiven.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));
                img.AdicionaVerticalmente(new Imagem(txbRaisinsSanPepins.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));
                img.AdicionaVerticalmente(new Imagem(txbKarnfriaDruvon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));
                img.AdicionaVerticalmente(new Imagem(txbRypaleSlementon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));
                img.AdicionaVerticalmente(new Imagem(txbStenfrieVindruer.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular)));

                // The rotation applies to the whole stacked block, so it has to come after the
                // last line is added.
                img.rotacionarImagem(180);

                // Largura is half the bitmap width. For example, a 400-pixel-wide bitmap gives 400
                // / 200 * 100 = 200.
                img.Largura = (int)(img.Bitmap.Width / 200d * 100);

                // Right-aligns the image so that X + Largura equals 290. With Largura 200, X is
                // 90.
                img.X = 290 - img.Largura;
                img.SalvarImagem();
                #endregion

                #region Código de barras
                // UPC-A carries 12 digits, so only the first 12 characters of the EAN are encoded.
                // A 13-character EAN loses its last character here. ChecarDados guarantees that
                // Substring has at least 12 characters.
                var barCode = new ElementoCb(298, -50, 68, Orientacao.MirroredRotate270, TipoCodigoBarra.UpcA, 3, lblCodBarras.Text.Substring(0, 12), CodigoBarra.Normal);
                #endregion

                #region Informações sobre classe e peso líquido
                var txtCategoria = new Texto(66, 92, 14, 74, 9, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Normal, "08", txbCatKlasse.Text);
                var txtNetto = new Texto(70, 79, 14, 70, 9, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Normal, "09", txbNetNetto.Text);
                #endregion

                #region Letra I centro do produto
                var txtI = new Texto(53, 98, 15, 5, 16, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "10", txbI.Text);
                #endregion

                #region Informações sobre o peso da embalagem
                var txtPesoEmbalagem = new Texto(20, 81, 15, 29, 15, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "11", lblPesoEmbalagem.Text, false);
                #endregion

                #region Informações sobre o país, origem etc
                var txtProductBrazil = new Texto(53, 67, 12, 86, 8, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "12", txbProductOfBrazil.Text);
                var txtOprindeslandBra = new Texto(15, 55, 12, 126, 8, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "13", txbOprindelseslandBrazil.Text);
                var txtUrsprunglandBra = new Texto(18, 44, 12, 119, 8, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "14", txbUrsprungslandBrasilien.Text);
                #endregion

                #region Informação da identificação produtor
                var txtL = new Texto(130, 29, 15, 8, 10, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "15", txbL.Text);
                #endregion

                #region Código L
                // Prints whatever code L is on screen. It can be empty, because ChecarDados does
                // not check it.
                var txtCodeL = new Texto(28, 29, 14, 88, 11, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "16", lblCodeL.Text, false);
                #endregion

                #region Código GGN
                // Prints the full "GGN: ..." text from the label, including its prefix.
                var txtGgn = new Texto(13, 14, 15, 124, 10, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Negrito, "17", lblGgn.Text, false);
                #endregion

                #region Rodapé
                var txtRodape1 = new Texto(45, 8, 9, 212, 6, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Normal, "18", txbRodaPe1.Text, true, Dpi.Dpi203, true, false, false);
                var txtRodape2 = new Texto(73, 0, 9, 149, 6, Orientacao.MirroredRotate270, FonteNomes.Roman, FonteEstilo.Normal, "19", txbRodaPe2.Text, true, Dpi.Dpi203, true, false, false);
                #endregion

                #region Caixa Embalagem
                var cx = new Impressora.Elementos.Caixa(127, 42, 107, 15, 1, 1, false, 'N');
                #endregion

                // Nothing reaches the printer while the elements are being built above. They are
                // sent here in this order, with the image last.
                impressora.ImprimirBarras(barCode);

                impressora.ImprimirTexto(txtCategoria);
                impressora.ImprimirTexto(txtNetto);

                impressora.ImprimirTexto(txtI);

                impressora.ImprimirTexto(txtPesoEmbalagem);

                impressora.ImprimirTexto(txtProductBrazil);
                impressora.ImprimirTexto(txtOprindeslandBra);
                impressora.ImprimirTexto(txtUrsprunglandBra);

                impressora.ImprimirTexto(txtL);
                impressora.ImprimirTexto(txtCodeL);
                impressora.ImprimirTexto(txtGgn);

                impressora.ImprimirTexto(txtRodape1);
                impressora.ImprimirTexto(txtRodape2);

                impressora.ImprimirCaixa(cx);

                impressora.ImprimirImagem(img);
                #endregion

                // Starts the print of the composed label. The copy count was passed to Etiqueta
                // from the quantity box.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Any exception raised inside the try, whether from printer setup, element
                // building or printing, is shown to the operator as its message, and the window
                // stays open.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

    }
    #endregion
}
