/*
 * Collects a producer, GGN, packaging, harvest date, quantity and margin, and prints one label
 * layout on an Argox printer using PPLA. Window_Loaded fills the combo boxes from the facade. The
 * selection and date handlers then write the GGN, L code, variety name, weight and bar code into
 * text blocks. btnImprimir_Click checks the inputs with ChecarDados, saves the margin and calls
 * ImprimirLayout. ImprimirLayout reads those text blocks, not the entities, so a handler must have
 * run for a value to reach the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.WPF;
using CalmeTor.WPF.Utils;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaMaxima.xaml
    /// </summary>
    public partial class EtiquetaMaxima : Window
    {
        /// <summary>
        /// Replaced on every call to ImprimirLayout and used only there.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        /// <summary>
        /// Filled once in Window_Loaded and bound to the combo boxes. They are not re-read
        /// afterwards.
        /// </summary>
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _embalagens;

        #region Layout Impressão

        /// <summary>
        /// Builds a 300 by 200 millimetre label, configures the printer, renders the variety and
        /// translated texts into a rotated bitmap, then queues the bar code, texts, box and image
        /// before Imprimir sends the job.
        /// </summary>
        private void ImprimirLayout()
        {
            // The margin text comes from the slider, which snaps to whole steps between -50 and
            // 50, so it always parses as an integer, and ChecarDados has refused an empty or
            // non-numeric quantity. This line and the next run before the try, so a parse failure
            // here does not reach the message box below.
            etiqueta = new Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);
            // Enum.Parse throws for a configured name that is not an ImpressoraPorta member.
            // Because this line sits before the try, that exception is not shown in the message
            // box.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                // Only the method "PPLA" uses the configured port. Any other value still builds an
                // ImpressoraPpla, but on the serial port.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA" :
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default :
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.Serial, true, 10, Unidade.Milimetros);
                        break;
                }

                // Configurando a impressora
                impressora.SensorTipo(ImpressoraSensor.ReflexivoNaoTransmitivo, 0);
                // These settings are applied in this order before any element is queued. Units are
                // set to millimetres both as a property and as a printer command.
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                // Clears stored images and printer memory before this label's image is built and
                // saved below.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                // Sets the printer's overlay mode to Logica.Ou before any element is printed.
                impressora.SetarLogica(Logica.Ou);


                Imagem imagem = new Imagem();
                // The variety name is split on '/'. The first part goes on the first line, and the
                // second part, if present, goes on a line of its own. For "A/B/C", only A and B
                // are printed.
                string[] tipos = lblEmbalagem.Text.Split('/');
                imagem.CriarTexto(tipos[0], new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1);
                imagem.Y = 5;
                if (tipos.Length > 1)
                {
                    imagem.AdicionaVerticalmente(new Imagem(tipos[1], new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1));
                }
                // Six translated text lines are stacked below the variety in the same bitmap, each
                // in regular 14-point Arial.
                imagem.AdicionaVerticalmente(new Imagem(txbKernloseTrauben.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                imagem.AdicionaVerticalmente(new Imagem(txbPitloseDruiven.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                imagem.AdicionaVerticalmente(new Imagem(txbRaisinsSanPepins.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                imagem.AdicionaVerticalmente(new Imagem(txbKarnfriaDruvon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                imagem.AdicionaVerticalmente(new Imagem(txbRypaleSlementon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                imagem.AdicionaVerticalmente(new Imagem(txbStenfrieVindruer.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1));
                // The stacked bitmap is turned upside down. Largura becomes half the bitmap width,
                // so a 240-pixel bitmap gives Largura 120. X then becomes 290 - 120 = 170, which
                // keeps the image's right edge at 290.
                imagem.rotacionarImagem(180);
                imagem.Largura = (int)(imagem.Bitmap.Width / 200d * 100d);
                imagem.X = 290 - imagem.Largura;

                // The image is saved after its size and position are final, and before the
                // elements below are created.
                imagem.SalvarImagem();

                // Impressão codigo de barras
                ElementoCb codigoBarras = new ElementoCb(298, -50, 68, Orientacao.MirroredRotate270, TipoCodigoBarra.EAN13, 3, this.lblCodBarras.Text.Substring(0, 12), CodigoBarra.Normal);
                
                // Texto = (X, Y, FONT, POINTSIZE, LINEARSPACE, ORIENTACAO, FONTNAME, FONTSTYLE, ID, TEXT, UTF8, DPI, INVERSO, BLOQUEIO, ALTERACAOPORTA, ANTIALIASING)
                Texto categoria = new Texto(66, 92, 14, 74, 9, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "08", txbCatKlasse.Text, true, Dpi.Dpi203);
                // Each text element carries its own ID string, running in sequence from "08" to
                // "19". The UTF8 argument is false only for the weight, L code and GGN texts,
                // which come from the handlers and not from the translated text boxes.
                Texto nett = new Texto(70, 79, 14, 70, 9, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "09", txbNetNetto.Text, true, Dpi.Dpi203);

                Texto letraI = new Texto(53, 98, 15, 5, 16, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", txbI.Text, true, Dpi.Dpi203);
                Texto pesoEmbalagem = new Texto(20, 81, 15, 29, 15, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "11", lblPesoEmbalagem.Text, false, Dpi.Dpi203);
                Texto produtoOfBrasil = new Texto(53, 67, 12, 86, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "12", txbProductOfBrazil.Text, true, Dpi.Dpi203);
                Texto textoBrasil = new Texto(15, 55, 12, 126, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "13", txbOprindelseslandBrazil.Text, true, Dpi.Dpi203);
                Texto textoBrasil2 = new Texto(18, 44, 12, 119, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "14", txbUrsprungslandBrasilien.Text, true, Dpi.Dpi203);

                Texto l = new Texto(130, 29, 15, 8, 10, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "15", txbL.Text, true, Dpi.Dpi203);
                Texto codigoL = new Texto(28, 29, 14, 88, 11, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "16", lblCodeL.Text, false, Dpi.Dpi203);
                Texto ggn = new Texto(13, 14, 15, 124, 10, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", lblGgn.Text, false, Dpi.Dpi203);

                // Both footers pass a trailing true, which the parameter list above names INVERSO.
                Texto rodape1 = new Texto(45, 8, 9, 212, 6, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "18", txbRodaPe1.Text, true, Dpi.Dpi203, true);
                Texto rodape2 = new Texto(73, 0, 9, 149, 6, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "19", txbRodaPe2.Text, true, Dpi.Dpi203, true);

                Impressora.Elementos.Caixa caixaEmbalagem = new Impressora.Elementos.Caixa(127, 42, 107, 15, 1, 1);
             
                // Imprimindo
                impressora.ImprimirBarras(codigoBarras);
                // Elements are queued in this order, and Imprimir comes last, after every element
                // has been added.
                impressora.ImprimirTexto(categoria);
                impressora.ImprimirTexto(nett);
                impressora.ImprimirTexto(letraI);
                impressora.ImprimirTexto(pesoEmbalagem);
                impressora.ImprimirTexto(produtoOfBrasil);
                impressora.ImprimirTexto(textoBrasil);
                impressora.ImprimirTexto(textoBrasil2);
                impressora.ImprimirTexto(l);
                impressora.ImprimirTexto(codigoL);
                impressora.ImprimirTexto(ggn);
                impressora.ImprimirTexto(rodape1);
                impressora.ImprimirTexto(rodape2);
                impressora.ImprimirCaixa(caixaEmbalagem);
                impressora.ImprimirImagem(imagem);
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Any failure after the printer is created ends up here.
                MessageBox.Show(ex.Message, "CalmeTor");
            }


        }

        #endregion

        public EtiquetaMaxima()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the lookup data, presets the producer, harvest date and margin, and fires the
        /// handlers that derive the label texts.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active producers are listed. Packagings must weigh 500, be active and have a
            // non-empty EAN, and are sorted by variety name.
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;
            // The producer comes from configuration. If the selection takes,
            // cbProdutor_SelectionChanged fills the GGN list and computes the L code.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // Turning off hit testing and focus locks the combo box against mouse and keyboard. It
            // stays usable only if the configuration allows changes or the last login was
            // "suporte".
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("suporte");

            cbEmbalagem.ItemsSource = _embalagens;

            // Setting today's date runs dtColheita_SelectedDateChanged, which fills the L code
            // when a producer with an exporter is already selected.
            dtColheita.SelectedDate = DateTime.Today;
            // Restores the margin that btnImprimir_Click saved on the previous successful check.
            sldMargem.Value = Margens.Default.CumbucaNorriren;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A producer's GGNs feed the GGN combo box. With no producer, the list and the printed
            // GGN text are cleared.
            if (cbProdutor.SelectedItem is Produtor)
            {
                var p = (cbProdutor.SelectedItem as Produtor);

                cbGgn.ItemsSource = p.Ggns;
            }
            else
            {
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // The L code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbGgn.SelectedItem is Ggn)
            {
                // This text is printed exactly as shown. With nothing selected, the label reads
                // "GGN:" with no number.
                lblGgn.Text = "GGN: " + (cbGgn.SelectedItem as Ggn).Numero;
            }
            else
            {
                lblGgn.Text = "GGN:";
            }
        }

        /// <summary>
        /// Recomputes the L code from the harvest date, the exporter's Sigla and the producer's
        /// Codigo. The code is cleared first, so a missing producer, exporter or date, or a
        /// rejected date, all leave it empty.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var p = cbProdutor.SelectedItem as Produtor;

            lblCodeL.Text = "";
            if (p != null)
            {
                if (p.Exportador != null)
                {
                    if (dtColheita.SelectedDate != null)
                    {
                        if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                        {
                            lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, p.Exportador.Sigla, p.Codigo);
                        }
                        else
                        {
                            // Clearing the date runs this handler again. With no date set, it
                            // leaves the L code empty.
                            MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                            dtColheita.SelectedDate = null;
                        }

                    }
                }
            }
        }

        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the packaging's variety name, weight and EAN into the text blocks that
            // ImprimirLayout prints.
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;
            if (embalagem != null)
            {
                lblEmbalagem.Text = embalagem.Variedade.Nome;
                // The filter in Window_Loaded admits only weight 500, so this always reads "500g".
                lblPesoEmbalagem.Text = embalagem.Peso + "g";

                // Printing takes the first 12 characters of this text as the EAN-13 data. Shorter
                // codes are not copied here, and the previous packaging's code is cleared.
                if (embalagem.Ean != null & embalagem.Ean.Length >= 12)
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
                // Clearing all three texts makes ChecarDados fail on the bar code length until a
                // packaging is chosen again.
                lblEmbalagem.Text = "";
                lblPesoEmbalagem.Text = "";
                lblCodBarras.Text = "";
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (this.ChecarDados())
            {
                // The margin is saved only after the check passes, and before printing. It stays
                // saved even if printing then fails.
                Margens.Default.CumbucaNorriren = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                this.ImprimirLayout();


            }
            else
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");
            }
        }

        /// <summary>
        /// Returns true only when a packaging, GGN, harvest date and quantity are set and the bar
        /// code text has at least 12 characters.
        /// </summary>
        private bool ChecarDados()
        {
            // No producer check is needed, because a GGN implies one. The L code can still be
            // empty when that producer has no exporter. The bar code needs 12 characters.
            if (cbEmbalagem.SelectedItem != null && cbGgn.SelectedItem != null && dtColheita.SelectedDate != null && txtQuantidade.Value != null && lblCodBarras.Text.Length >= 12)
            {
                return true;
            }
            return false;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Each reset runs its handler. The packaging texts and the L code are cleared, and the
            // GGN text falls back to "GGN:". The producer, quantity and margin are kept.
            this.cbEmbalagem.SelectedIndex = -1;
            this.cbGgn.SelectedIndex = -1;
            this.dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Moves the margin by one. The slider keeps its Value within its own minimum and
            // maximum.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }
    }
}
