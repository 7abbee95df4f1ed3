/*
 * Previews and prints one vertical label through a PPLA printer. Window_Loaded fills the producer
 * and packaging combos from Fachada and restores the saved margin. The selection handlers then
 * copy the GGN number, the packaging text, the EAN and the computed code L into on-screen labels,
 * and those labels are the state the print reads back. btnImprimir_Click runs validaDados, saves
 * the margin and calls ImprimirLayoutPreenchido, which builds the printer elements from the labels
 * and sliders and sends the job. Tipo, fixed by the constructor, and _ebft, updated with the
 * producer, change the preview and the print coordinates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
	/// Interaction logic for EtiquetaSelvitroVerticalGP2015.xaml
	/// </summary>
    public partial class EtiquetaSelvitroVerticalGP2015 : Window
    {
        /// <summary>
        /// Both fields are recreated on every print, so they hold only the most recent job's label
        /// and printer.
        /// </summary>
        ImpressoraPpla impressora;
        Etiqueta etiqueta;

        /// <summary>
        /// Only active producers, loaded once in Window_Loaded and used as the producer combo's
        /// items.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Packagings kept only if Peso is 500, they are active and they have a non-empty Ean,
        /// ordered by variety name.
        /// </summary>
        private IList<Embalagem> _embalagens;

        /// <summary>
        /// Set once by the constructor and compared again at print time to choose the packaging
        /// text column.
        /// </summary>
        private string Tipo;

        /// <summary>
        /// True when the selected producer's exporter Sigla is "EBF". At print time it switches the
        /// exporter line text and shifts several X coordinates.
        /// </summary>
        private bool _ebft;
        /// <summary>
        /// Tipo picks the preview image, title suffix and label offsets. Only "Selvitro" and
        /// "Maxima" (case-sensitive) change anything, and a null Tipo throws at the first Equals.
        /// </summary>
        public EtiquetaSelvitroVerticalGP2015(string t)
        {
            Tipo = t;

            // InitializeComponent must run before the Tipo checks, because they change image1 and
            // the labels that the XAML creates.
            InitializeComponent();

            if (Tipo.Equals("Selvitro"))
            {
                Title += "Selvitro Gold";

                //Imagem Copa
                this.image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));

                //Mover textos
                Brush corFonte = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                
                // Thickness is a struct returned by value, so each margin is copied, changed and
                // assigned back.
                var lblGgnMargin = lblGgn.Margin;
                lblGgnMargin.Top += 9;
                lblGgnMargin.Left -= 12;
                lblGgn.Margin = lblGgnMargin;

                var lblGuideMargin = lblCodeL.Margin;
                lblGuideMargin.Top += 11;
                lblGuideMargin.Left -= 12;
                lblCodeL.Margin = lblGuideMargin;

                var lblGtinMargin = lblCodBarras.Margin;
                lblGtinMargin.Top += 4;
                lblGtinMargin.Left -= 10; //cumbuca
                lblCodBarras.Margin = lblGtinMargin;

                lblEmbalagem.Foreground = corFonte;
            }


            if (Tipo.Equals("Maxima"))
            {
                Title += "Maxima";

                this.image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));

                Brush corFonte = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                lblEmbalagem.Foreground = corFonte;
            }

        }

        private void ImprimirLayoutPreenchido()
        {
            // lblMargem shows the slider value, which snaps to whole ticks, so it parses as an
            // integer. validaDados has checked that the quantity box holds a number.
            etiqueta = new Etiqueta(320, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            // Parsing happens before the try, so a configured port name that is not an
            // ImpressoraPorta member throws past the catch below.
            ImpressoraPorta porta = (ImpressoraPorta) Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // Only "PPLA" uses the configured port. Any other method falls back to a PPLA
                // printer on LPT1.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA": impressora = new ImpressoraPpla(etiqueta, porta); break;
                    default: impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.LPT1); break;
                }

                // The printer setup is sent before any element is queued: gap sensor, backfeed,
                // vertical centring on the label height, units, speed 'A', the configured density,
                // image and memory clearing, and OR logic.
                impressora.SensorTipo(ImpressoraSensor.Gap);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);

                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                //Texto Vertical Exportação

                Texto lblTextoExportacao1 = new Texto(8, 15, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "01", "& Co. KG, Beispielstr 1, 00000 Example City, Germany", true);
                Texto lblTextoExportacao2 = new Texto(17, 15, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "02", "Packed for Example Import GmbH", true);

                Linha barra = new Linha(30, 15, 1, 168, 'N');

                Texto lblTextoExportacao3 = new Texto(43, 37, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "03", "Ursprung Brasilien . Oprindelsesland Brasilien", true);
                Texto lblTextoExportacao4 = new Texto(33, 37, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "40", "Product of Brazil . Kraj pochodzenia Brazylia", true);

                //Texto Exportador
                int delta = Convert.ToInt32(sldGgnL.Value) * -1;

                // The exporter line's X follows nmDistX minus 8. cbx, codLx and ggnx are the fixed
                // X columns of the barcode, code L and GGN.
                int ax = Convert.ToInt32(nmDistX.Value) - 8;
                int dx = 28;
                int cbx = 62;
                int codLx = 71;
                int ggnx = 86;

                var ebftExport = "EXA - Rua Exemplo, S/N - Distrito Industrial, Cidade Exemplo - UF";

                // With an EBF exporter, the exporter line moves 2 lower in X, code L goes to 68
                // and GGN to 84, and the other exporter text is used.
                if (_ebft)
                {
                    //Força coordenadas para caber a linha extra
                    ax -= 2;
                    dx += 11;
                    codLx -= 3;
                    ggnx -= 2;

                    ebftExport = "EXB - Lote Exemplo 7, Zona Rural, Cidade Exemplo - UF";
                }


                // The exporter line takes its Y from nmDistY and its font size from nmEndTam.
                Texto lblTextoExportador = new Texto(ax, Convert.ToInt32(nmDistY.Value), 0, 0, Convert.ToInt32(nmEndTam.Value), Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "40", "Exported by: " + ebftExport, true);
                Linha barra4 = new Linha(36, 19, 1, 166, 'N');

                // The barcode encodes only the first 12 characters of the EAN. validaDados refuses
                // a shorter content; one that got here would make Substring throw, which the
                // catch reports.
                ElementoCb cb = new ElementoCb(cbx, 203, 65, Orientacao.HorarioDegrees90, TipoCodigoBarra.Code128, 2, lblCodBarras.Content.ToString().Substring(0,12), CodigoBarra.Caractere);

                // Code L and GGN are printed from the label texts, so they match what the window
                // shows, empty GGN included.
                Texto lblTextoCodL = new Texto(codLx, 20 + delta, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblCodeL.Text, true);
                Texto lblTextoCodGgn = new Texto(ggnx, 1 + delta, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", lblGgn.Text, true);

                // The barcode, code L, GGN and exporter line go to the printer here. The packaging
                // text follows in the branches below.
                impressora.ImprimirBarras(cb);
                impressora.ImprimirTexto(lblTextoCodL);
                impressora.ImprimirTexto(lblTextoCodGgn);

                impressora.ImprimirTexto(lblTextoExportador);

                //CAMADA 0
                int camada0 = 0;

                // camada0 stays 0 for Selvitro and is 8 for any other Tipo, which moves the
                // packaging text 8 lower in X.
                if (Tipo.Equals("Selvitro"))
                {
                    Linha barra5 = new Linha(198, 0, 42, 215, 'N');
                }
                else
                {
                    camada0 = 8;
                }



                //CAMADA 1

                if (!lblEmbalagem.Text.Contains("/"))
                {
                    //AJUSTE DE DESCRIÇÃO
                    int sizeMin = 9;

                    Embalagem emb = cbEmbalagem.SelectedItem as Embalagem;
                    IList<int> variedades = new List<int> { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby };
                    // The three listed varieties start the description at Y 46, and all others at
                    // Y 57. A packaging with no selection uses 57.
                    int lblTextoEmbalagemYStart = emb != null && variedades.Contains(emb.Variedade.VariedadeId) ? 46 : 57;

                    // Each character beyond 9 lowers the start Y by 5, and it clamps to 0 once it
                    // is 4 or less. A 12-character text from 57 runs three steps and ends at 42. A
                    // 20-character text from 46 reaches 1 after nine steps, then 0.
                    for (int i = lblEmbalagem.Text.Length; i > sizeMin; i--)
                    {
                        if (lblTextoEmbalagemYStart <= 4)
                            lblTextoEmbalagemYStart = 0;
                        else
                            lblTextoEmbalagemYStart -= 5;

                    }

                    // A single description prints at X 199 minus camada0, font size 20, from the Y
                    // computed above.
                    Texto lblTextoEmbalagem = new Texto(199 - camada0, lblTextoEmbalagemYStart, 0, 0, 20, Orientacao.HorarioDegrees90, FonteNomes.Andale12, FonteEstilo.Normal, "17", lblEmbalagem.Text, true);
                    impressora.ImprimirTexto(lblTextoEmbalagem);
                }
                else
                {
                    //Split SE separar embalagens compostas
                    //24/110 + 12/250
                    string st = lblEmbalagem.Text;
                    // Because the text contains '/', split has at least two parts. Only split[0]
                    // and split[1] are printed, and any further parts are left out.
                    string[] split = st.Split(new Char[] { '/' });

                    // The second part prints at X 197 minus camada0 and Y 50. The first part, with
                    // " /" appended, goes at X 213 minus camada0.
                    Texto lblTextoEmbalagem1 = new Texto(197 - camada0, 50, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.Andale12, FonteEstilo.Normal, "18", split[1], false);

                    Texto lblTextoEmbalagem2 = null;

                    // A first part of exactly 17 characters starts at Y 38, and any other length
                    // starts at Y 47.
                    if (split[0].Length == 17)
                    {
                        lblTextoEmbalagem2 = new Texto(213 - camada0, 38, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.Andale12, FonteEstilo.Normal, "19", split[0] + " /", true);
                    }
                    else
                    {
                        lblTextoEmbalagem2 = new Texto(213 - camada0, 47, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.Andale12, FonteEstilo.Normal, "19", split[0] + " /", true);
                    }

                    impressora.ImprimirTexto(lblTextoEmbalagem1);
                    impressora.ImprimirTexto(lblTextoEmbalagem2);
                }


                //CAMADA 2

                string impressaoGrafica = System.IO.Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "img/GP_v.bmp");

                // Imprimir sends the job. An exception from any step inside the try is shown as
                // its message and nothing more is printed.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Produtor List
            _listProdutores =
                Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();

            //Embalagens

            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            //Carrega Combos
            cbProdutor.ItemsSource = _listProdutores;
            // The producer is selected before the date is set below, because the code L is
            // computed from its exporter.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);

            // _ebft starts from the initial producer, and cbProdutor_SelectionChanged follows
            // later changes. It throws if no producer ends up selected.
            _ebft = ((Produtor)cbProdutor.SelectedItem).Exportador.Sigla.Equals("EBF");

            // The producer combo can be clicked and focused only when the settings allow changing
            // the producer or the last login equals one specific name.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario.exemplo");

            cbEmbalagem.ItemsSource = _embalagens;

            dtColheita.SelectedDate = DateTime.Today;

            // The margin slider is restored from the saved settings, and btnImprimir_Click writes
            // it back.
            sldMargem.Value = Margens.Default.CumbucaCopacana;

            // Switching to false first makes sure the change to true raises Checked. Checked then
            // replaces the constructor's image with CGGP.png and sets absolute label positions.
            chkPreenchida.IsChecked = false;
            chkPreenchida.IsChecked = true;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Only the per-label choices are cleared. Producer, quantity and margin stay as they
            // were.
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // The slider coerces its value into its Minimum–Maximum range, so repeated clicks stop
            // at either end.
            sldMargem.Value = sldMargem.Value - 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value = sldMargem.Value + 1;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When no Produtor is selected, the GGN list is emptied and the GGN label cleared.
            if (cbProdutor.SelectedItem is Produtor produtor)
            {
                // The GGN list, the exporter's address and code L follow the producer.
                cbGgn.ItemsSource = produtor.Ggns;
                // Unlike Window_Loaded, a producer without an exporter gives false here instead of
                // throwing.
                _ebft = produtor.Exportador != null && produtor.Exportador.Sigla.Equals("EBF");
            }
            else
            {
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // Code L depends on the producer, so it is recomputed by calling the date handler
            // directly. That handler reads neither argument.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Embalagem embalagem = cbEmbalagem.SelectedItem as Embalagem;

            if (embalagem != null)
            {
                // 14 survives only for a composite name while chkPreenchida is checked. The other
                // branches set 20 or 10.
                this.lblEmbalagem.FontSize = embalagem.Nome.IndexOf('/') < 0 ? 20 : 14;

                if (embalagem.Nome.IndexOf('/') < 0)
                {
                    lblEmbalagem.FontSize = 20;
                    lblEmbalagem.Margin = new Thickness(325, 110, 0, 0);
                    lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                }
                else
                {
                    // An indeterminate (null) IsChecked is treated as unchecked.
                    if (chkPreenchida.IsChecked ?? false)
                    {
                        // This replaces '/' with spaces and joins the first and third tokens, so
                        // "A B/C D" gives "A + C". With only two tokens, "A/B" gives "A + B".
                        string temp = string.Join(" ", embalagem.Nome.Split('/'));
                        var split = temp.Split(' ');
                        lblEmbalagem.Text = split[0] + " + " + split[split.Length > 2 ? 2 : 1];
                    }
                    else
                    {
                        lblEmbalagem.FontSize = 10;
                        lblEmbalagem.Margin = new Thickness(322, 118, 0, 0);
                        lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                    }
                }

                // An EAN shorter than 12 characters empties the barcode text, and validaDados
                // refuses it.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                {
                    // The whole EAN is shown, but the barcode prints only its first 12 characters.
                    lblCodBarras.Content = embalagem.Ean;
                }
                else
                {
                    lblCodBarras.Content = "";
                }
            }
            else
            {
                lblEmbalagem.Text = "";
                lblCodBarras.Content = "";
            }
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Ggn ggn = cbGgn.SelectedItem as Ggn;

            if (ggn != null)
            {
                // The GGN's Numero becomes the printed GGN text, and deselecting clears it.
                lblGgn.Text = ggn.Numero;
            }
            else
            {
                lblGgn.Text = "";
            }
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            Produtor produtor = cbProdutor.SelectedItem as Produtor;
            // Code L is emptied first, so any missing producer, exporter or date leaves it empty,
            // and validaDados then reports a missing date.
            lblCodeL.Text = "";

            if (produtor != null && produtor.Exportador != null && dtColheita.SelectedDate != null)
            {
                // When Trava refuses the date, the message is shown, the date is cleared and code
                // L stays empty.
                if (Fachada.Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                {
                    lblCodeL.Text = CalmeTor.WPF.Utils.CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                }
                else
                {
                    MessageBox.Show("Data inválida para esta versão","CalmeTor");
                    dtColheita.SelectedDate = null;
                }

            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (validaDados())
            {
                // The margin is saved once validation passes and before printing, so it is kept
                // even if the print fails.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                
                // Printing runs only while chkPreenchida is checked. When it is unchecked, the
                // click only saves the margin.
                if ((bool)chkPreenchida.IsChecked){
                   ImprimirLayoutPreenchido();
                }
            }
        }

        private bool validaDados()
        {
            // All checks run and the last failing one sets the message, so a missing date is
            // reported over the others. The GGN is not required.
            bool valido = true;

            string msg = null;

            // The quantity control reports null when empty. ImprimirLayoutPreenchido later
            // converts its Text to the copy count.
            if (txtQuantidade.Value == null)
            {
                msg = "Informe a quantidade";
                valido = false;
            }
            // Convert.ToString turns null content into "", so an empty barcode label also fails
            // the length check.
            if (Convert.ToString(lblCodBarras.Content).Length < 12)
            {
                msg = "Selecione uma embalagem com código de barras";
                valido = false;
            }
            if (lblEmbalagem.Text.Equals(""))
            {
                msg = "Selecione uma embalagem";
                valido = false;
            }
            if (lblCodeL.Text.Equals(""))
            {
                msg = "Selecione uma data";
                valido = false;
            }


            if (!valido)
            {
                MessageBox.Show(msg,"Campos inválidos");
            }

            return valido;

        }

        private void chkPreenchida_Checked(object sender, RoutedEventArgs e)
        {
            //Imagem Copa
            this.image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/CGGP.png"));

            //Mover textos
            Brush corFonte = new SolidColorBrush(Color.FromRgb(0, 0, 0));

            //Move
            var lblGgnMargin = lblGgn.Margin;
            // The positions here are absolute, so checking always lands the labels on the same
            // spots, whatever shifts came before.
            lblGgnMargin.Top = 239;
            lblGgnMargin.Left = 467;
            lblGgn.Margin = lblGgnMargin;

            var lblGuideMargin = lblCodeL.Margin;
            lblGuideMargin.Top = 251;
            lblGuideMargin.Left = 450;
            lblCodeL.Margin = lblGuideMargin;

            var lblGtinMargin = lblCodBarras.Margin;
            lblGtinMargin.Top = 255;
            lblGtinMargin.Left = 343; //cumbuca
            lblCodBarras.Margin = lblGtinMargin;

            lblEmbalagem.Foreground = corFonte;
        }

        private void chkPreenchida_Unchecked(object sender, RoutedEventArgs e)
        {
            //Imagem Copa
            this.image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));

            //Mover textos
            Brush corFonte = new SolidColorBrush(Color.FromRgb(0, 0, 0));

            // These offsets are relative to the current margins. After Checked, an uncheck puts
            // lblGgn at Top 248, Left 455 and lblCodeL at Top 262, Left 438.
            var lblGgnMargin = lblGgn.Margin;
            lblGgnMargin.Top += 9;
            lblGgnMargin.Left -= 12;
            lblGgn.Margin = lblGgnMargin;

            var lblGuideMargin = lblCodeL.Margin;
            lblGuideMargin.Top += 11;
            lblGuideMargin.Left -= 12;
            lblCodeL.Margin = lblGuideMargin;

            var lblGtinMargin = lblCodBarras.Margin;
            lblGtinMargin.Top += 4;
            lblGtinMargin.Left -= 10; //cumbuca
            lblCodBarras.Margin = lblGtinMargin;

            lblEmbalagem.Foreground = corFonte;
        }

        private void btnGgnMenos_Click(object sender, RoutedEventArgs e)
        {
            // One step changes delta by one, so code L and GGN move one unit the other way along Y
            // on the printed label only.
            sldGgnL.Value = sldGgnL.Value - 1;
        }

        private void btnGgnMais_Click(object sender, RoutedEventArgs e)
        {
            sldGgnL.Value = sldGgnL.Value + 1;
        }

    }
}
