/*
 * A WPF window that previews and prints a vertical cumbuca label through an Argox PPLA printer.
 * Window_Loaded fills the producer and packaging lists, selects the configured producer and sets
 * the harvest date. The selection handlers then write the GGN, packaging name, EAN and lot code
 * into on-screen labels. validaDados checks those labels, and ImprimirLayoutPreenchido reads them
 * again to build the print job. The _ebft flag is set on load and on producer changes, and it
 * picks the exporter address and shifts several print positions; Tipo from the constructor adjusts
 * the preview and the packaging offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.WPF.Utils;
using CalmeTor.Data.Entidades;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    public partial class EtiquetaSelvitroVerticalGP20152 : Window
    {
        /// <summary>
        /// A new printer object is built on every print call, so this field holds only the last
        /// job.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _embalagens;

        /// <summary>
        /// Set once in the constructor and compared with "Selvitro" while printing; a null value
        /// would throw there and be reported by the catch.
        /// </summary>
        private string Tipo;

        /// <summary>
        /// True when the selected producer's exporter Sigla is "EBF". It picks the exporter address
        /// and moves the address, lot code and GGN X positions while printing.
        /// </summary>
        private bool _ebft;

        /// <summary>
        /// Builds the label, sends the printer setup commands, queues every text and barcode
        /// element and then calls Imprimir. Positions are in dots and all texts are rotated 90
        /// degrees.
        /// </summary>
        private void ImprimirLayoutPreenchido()
        {
            // lblMargem.Text and txtQuantidade.Text must parse as integers; this conversion runs
            // before the try, so a failure here is not shown by the message box below.
            etiqueta = new Etiqueta(320, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Dots);

            // The configured port is parsed by enum member name, and an unknown name throws
            // ArgumentException.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // Any method other than "PPLA" ignores the configured port and uses the network
                // port.
                if (Configuracoes.Default.ImpressoraMetodo == "PPLA")
                    impressora = new ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Dots);
                else
                    impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.Rede, false, 10, Unidade.Dots);

                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Unidade.Dots;
                impressora.SetarUnidade(Unidade.Dots);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // Only the Y of these two lines comes from a slider, so the user can slide them
                // along the label while X stays fixed.
                var oberhafen = new Texto(15, Convert.ToInt32(sldOberhafenstr.Value), 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "01", "Musterstrasse 1, 00000 Beispielstadt, Germany.", true, Dpi.Dpi203, false, false, false, false);

                var packedFor = new Texto(24, Convert.ToInt32(sldPackedFor.Value), 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "02", "Packed for: Exemplo Importadora GmbH.", true, Dpi.Dpi203, false, false, false, false);

                var linha = new Linha(30, 15, 1, 168, 'N');

                var ursbra = new Texto(43, 37, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "03", "Ursprung Brasilien . Oprindelsesland Brasilien", true, Dpi.Dpi203, false, false, false, false);
                var prodbra = new Texto(33, 37, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "40", "Product of Brazil . Kraj pochodzenia Brazylia", true, Dpi.Dpi203, false, false, false, false);

                // The GGN/lot slider is negated: a value of 5 gives margem -5, so the lot code Y
                // becomes 22-5=17 and the GGN Y becomes 1-5=-4.
                int margem = Convert.ToInt32(sldGgnL.Value) * -1;

                // The address X follows nmDistX minus 6; for example, 40 gives 34, or 32 for the
                // EBF exporter.
                int esquerdaEnd = Convert.ToInt32(nmDistX.Value) - 6;
                int topoEnd = 28;
                int esquerdaCodeL = 71;
                int esquerdaCodBarras = 68;
                int esquerdaGgn = 84;

                string endereco;
                // For the EBF exporter the address X drops by 2, the lot code X goes from 71 to 68
                // and the GGN X from 84 to 82.
                if (_ebft)
                {
                    esquerdaEnd -= 2;
                    topoEnd += 11;
                    esquerdaCodeL -= 3;
                    esquerdaCodBarras -= 0;
                    esquerdaGgn -= 2;
                    endereco = "Exportadora Exemplo A - Rodovia Exemplo, km 1, Zona Rural, Cidade Exemplo - PE";
                }
                else
                {
                    endereco = "Exportadora Exemplo B - Rua Exemplo, S/N - Distrito Industrial, Cidade Exemplo - PE";
                }

                // The Y and font size of the address come from the numeric inputs, so only its X
                // depends on _ebft.
                var end = new Texto(esquerdaEnd, Convert.ToInt32(nmDistY.Value), 0, 0, Convert.ToInt32(nmEndTam.Value), Orientacao.HorarioDegrees90, FonteNomes.Encased24, FonteEstilo.Normal, "40", String.Format("Exported by: {0}", endereco), true, Dpi.Dpi203, false, false, false, false);

                var linha1 = new Linha(36, 19, 1, 166, 'N');
                // Only the first 12 characters of the EAN are passed. validaDados refuses shorter
                // content; any that got here would throw and be reported by the catch below.
                var codBarras = new ElementoCb(esquerdaCodBarras, 203, 65, Orientacao.HorarioDegrees90, TipoCodigoBarra.Ean13Plus2, 2, lblCodBarras.Content.ToString().Substring(0, 12), CodigoBarra.Normal);

                var codeL = new Texto(esquerdaCodeL, 22 + margem, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblCodeL.Text, true, Dpi.Dpi203, false, false, false, false);
                var ggn = new Texto(esquerdaGgn, 1 + margem, 0, 0, 7, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", lblGgn.Text, true, Dpi.Dpi203, false, false, false, false);

                // Elements are queued in this order and sent together by Imprimir at the end.
                impressora.ImprimirTexto(oberhafen);
                impressora.ImprimirTexto(packedFor);
                impressora.ImprimirBarras(codBarras);
                impressora.ImprimirTexto(codeL);
                impressora.ImprimirTexto(ggn);
                impressora.ImprimirTexto(end);

                // Every type except "Selvitro" moves the packaging text 8 dots, e.g. X 199
                // becomes 191.
                int guiasOffset = 0;

                if (Tipo.Equals("Selvitro"))
                {
                    var guias = new Linha(198, 0, 42, 215, 'N');
                }
                else
                {
                    guiasOffset = 8;
                }

                // This tests the label text, not the packaging name. A name shown as "X + Z" has
                // no '/', so it prints as one line here.
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // Texts longer than this many characters are moved up the label, as in the
                    // loop below.
                    int embalagemN = 9;

                    var embalagemSelecionada = cbEmbalagem.SelectedItem as Embalagem;
                    var embalagensPor30CM = new List<int>();
                        embalagensPor30CM.Add((int)Enums.VariedadeCg.HAPPYVeggie);
                        embalagensPor30CM.Add((int)Enums.VariedadeCg.EasyIn);
                        embalagensPor30CM.Add((int)Enums.VariedadeCg.Baby);

                    // The three listed varieties start at Y 46 and all others at 57.
                    int embalagemTopoY = ((embalagemSelecionada != null && embalagensPor30CM.Contains(embalagemSelecionada.Variedade.VariedadeId)) ? 46 : 57);

                    // Each character beyond 9 lowers Y by 5, and once Y is 4 or less it stays 0. A
                    // 12-character text from 57 gives 52, 47, 42; a 20-character text from 46
                    // reaches 1 after nine steps and 0 for the last two.
                    for (int i = lblEmbalagem.Text.Length; i > embalagemN; i--)
                    {
                        if (embalagemTopoY <= 4)
                            embalagemTopoY = 0;
                        else
                            embalagemTopoY -= 5;
                    }

                    var embalagem = new Texto(199 - guiasOffset, embalagemTopoY, 0, 0, 20, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "17", lblEmbalagem.Text, true, Dpi.Dpi203, false, false, false, false);
                    impressora.ImprimirTexto(embalagem);
                }
                else
                {
                    // Only the first two parts are used. embalagens[1] prints at X 197, and
                    // embalagens[0] plus " /" prints at X 213.
                    string[] embalagens = lblEmbalagem.Text.Split(new[]{'/'});

                    var embalagem1 = new Texto(197 - guiasOffset, 50, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "18", embalagens[1], false, Dpi.Dpi203, false, false, false, false);

                    Texto embalagem2 = null;
                    // A first part of exactly 17 characters starts at Y 38; any other length
                    // starts at 47.
                    if (embalagens[0].Length == 17)
                        embalagem2 = new Texto(213 - guiasOffset, 38, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "19", embalagens[0] + " /", true, Dpi.Dpi203, false, false, false, false);
                    else
                        embalagem2 = new Texto(213 - guiasOffset, 47, 0, 0, 11, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "19", embalagens[0] + " /", true, Dpi.Dpi203, false, false, false, false);

                    impressora.ImprimirTexto(embalagem1);
                    impressora.ImprimirTexto(embalagem2);
                }

                // Sends the queued job; an exception from any step inside the try is shown in a
                // message box instead of being raised.
                impressora.Imprimir();                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Tipo picks the title, preview image and label variant. Any value other than "Selvitro"
        /// or "Maxima" keeps the XAML defaults and prints with the 8-dot packaging offset.
        /// </summary>
        public EtiquetaSelvitroVerticalGP20152(string t)
        {
            // The switch below runs after InitializeComponent, so the XAML elements it changes
            // already exist.
            Tipo = t;
            InitializeComponent();

            switch(Tipo)
            {
                case "Selvitro":
                {
                    Title += "Selvitro Gold 2015";

                    var preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

                    // These shifts are relative to the XAML margins. The GGN moves 9 down and 12
                    // left, the same deltas chkPreenchida_Unchecked applies.
                    var margemGgn = lblGgn.Margin;
                    margemGgn.Top += 9;
                    margemGgn.Left -= 12;
                    lblGgn.Margin = margemGgn;

                    var margemCodeL = lblCodeL.Margin;
                    margemCodeL.Top += 11;
                    margemCodeL.Left -= 12;
                    lblCodeL.Margin = margemCodeL;

                    var margemCodBarras = lblCodBarras.Margin;
                    margemCodBarras.Top += 4;
                    margemCodBarras.Left -= 10;
                    lblCodBarras.Margin = margemCodBarras;

                    lblEmbalagem.Foreground = preto;

                break;
                }

                case "Maxima":
                {
                    Title += "Maxima";

                    // Window_Loaded later checks chkPreenchida, and chkPreenchida_Checked replaces
                    // this preview image and the three label margins.
                    image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));

                    var preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

                    lblEmbalagem.Foreground = preto;

                break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active producers are listed.
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo == true).ToList();
            // Only active packagings of weight 500 with a non-empty EAN are listed, sorted by
            // variety name.
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo == true && !String.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;

            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // _ebft starts here and cbProdutor_SelectionChanged follows later changes. If the
            // configured ProdutorId resolves to no producer or no exporter, this throws during
            // load.
            _ebft = (cbProdutor.SelectedItem as Produtor).Exportador.Sigla.Equals("EBF");
            // The producer combo is locked unless the setting allows changes or the last login
            // matches one fixed account name.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario.exemplo");
            

            cbEmbalagem.ItemsSource = _embalagens;
            // This comes after the producer is selected, because setting the date raises
            // SelectedDateChanged, which reads cbProdutor to build the lot code.
            dtColheita.SelectedDate = DateTime.Today;

            // Restores the saved margin; btnImprimir_Click saves it back before printing.
            sldMargem.Value = Margens.Default.CumbucaCopacana;

            // Going from false to true guarantees a change to checked, so Checked is raised even
            // if the checkbox started checked.
            chkPreenchida.IsChecked = false;
            chkPreenchida.IsChecked = true;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing these makes their change handlers empty the packaging, barcode, GGN and lot
            // code labels, so validaDados refuses printing until they are chosen again.
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // One step per click; the slider's own Minimum and Maximum bound the value.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            var produtor = cbProdutor.SelectedItem as Produtor;

            if (produtor != null)
            {
                // The GGN list follows the producer, and cbGgn_SelectionChanged then fills lblGgn.
                cbGgn.ItemsSource = produtor.Ggns;
                // The exporter's address follows the producer.
                _ebft = produtor.Exportador != null && produtor.Exportador.Sigla.Equals("EBF");
            }
            else
            {
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // The lot code follows the producer too.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;

            if (embalagem != null)
            {
                // A name without '/' always shows the uppercase variety name at size 20.
                if (embalagem.Nome.IndexOf('/') < 0)
                {
                    lblEmbalagem.FontSize = 20;
                    lblEmbalagem.Margin = new Thickness(325, 110, 0, 0);
                    lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                }
                else
                {
                    lblEmbalagem.FontSize = 14;

                    if (chkPreenchida.IsChecked == true)
                    {
                        // '/' becomes a space, the words are split, and the first and third are
                        // kept. "X Y/Z" becomes "X + Z". With only two words, "X/Z" becomes
                        // "X + Z" too.
                        string[] novoNome = String.Join(" ", embalagem.Nome.Split(new[] { '/' })).Split(new[] { ' ' });

                        lblEmbalagem.Text = novoNome[0] + " + " + novoNome[novoNome.Length > 2 ? 2 : 1];
                    }
                    else
                    {
                        // In the unfilled preview, a slash name shows the variety name at size 10,
                        // as with single names.
                        lblEmbalagem.FontSize = 10;
                        lblEmbalagem.Margin = new Thickness(322, 118, 0, 0);
                        lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                    }
                }
                
                // The barcode text takes only EANs of 12 or more characters. Otherwise it is
                // emptied, and validaDados refuses it.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                    lblCodBarras.Content = embalagem.Ean;
                else
                    lblCodBarras.Content = "";
            }
            else
            {
                lblEmbalagem.Text = "";
                lblCodBarras.Content = "";
            }
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty GGN label is not checked by validaDados, so a label can print without a
            // GGN.
            var ggn = cbGgn.SelectedItem as Ggn;

            if (ggn != null)
                lblGgn.Text = ggn.Numero;
            else
                lblGgn.Text = "";
        }

        /// <summary>
        /// The lot code is cleared first and only refilled when a producer, its exporter, a date
        /// and a valid date are all present. Setting the date to null after the message re-enters
        /// this handler and leaves the label empty.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;

                lblCodeL.Text = "";

            // The lot code depends on the date, the exporter Sigla and the producer Codigo.
            // Changing cbProdutor recomputes it too.
            if (produtor != null)
                if (produtor.Exportador != null)
                    if (dtColheita.SelectedDate != null)
                        if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                            lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                        else
                        {
                            MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                            dtColheita.SelectedDate = null;
                        }
        }

        /// <summary>
        /// Printing happens only when validation passes and chkPreenchida is checked; the margin is
        /// saved in both cases.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (validaDados())
            {
                // Saved before printing, so the margin persists even if the print fails.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                if ((bool)chkPreenchida.IsChecked)
                    ImprimirLayoutPreenchido();
            }
        }

        /// <summary>
        /// Only one message is shown. When several checks fail, the date message wins because it
        /// is checked last.
        /// </summary>
        private bool validaDados()
        {
            bool retorno = true;
            string erro = null;

            if (txtQuantidade.Value == null)
            {
                erro = "Informe a quantidade";
                retorno = false;
            }
            // Convert.ToString returns an empty string for null content, so a missing barcode also
            // fails this check.
            if (Convert.ToString(lblCodBarras.Content).Length < 12)
            {
                erro = "Selecione uma embalagem com código de barras";
                retorno = false;
            }
            if (lblEmbalagem.Text.Equals(""))
            {
                erro = "Selecione uma embalagem";
                retorno = false;
            }
            if (lblCodeL.Text.Equals(""))
            {
                erro = "Selecione uma data";
                retorno = false;
            }

            // Only the message of the last failing check is kept in erro.
            if (!retorno)
                MessageBox.Show(erro, "Campos inválidos");

            return retorno;
        }

        private void chkPreenchida_Checked(object sender, RoutedEventArgs e)
        {
            // The checked layout uses absolute margins, so toggling back and forth does not move
            // the labels further each time.
            image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/cg_2015_2.png"));

            var preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

            var margemGgn = lblGgn.Margin;
            margemGgn.Top = 229;
            margemGgn.Left = 467;
            lblGgn.Margin = margemGgn;

            var margemCodeL = lblCodeL.Margin;
            margemCodeL.Top = 241;
            margemCodeL.Left = 450;
            lblCodeL.Margin = margemCodeL;

            var margemCodBarras = lblCodBarras.Margin;
            margemCodBarras.Top = 245;
            margemCodBarras.Left = 343;
            lblCodBarras.Margin = margemCodBarras;

            lblEmbalagem.Foreground = preto;
            
        }

        private void chkPreenchida_Unchecked(object sender, RoutedEventArgs e)
        {
            image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));

            var preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

            // These are relative shifts. After Checked, the GGN goes from Top 229, Left 467 to
            // 238, 455; each further uncheck without a check in between would shift it again.
            var margemGgn = lblGgn.Margin;
            margemGgn.Top += 9;
            margemGgn.Left -= 12;
            lblGgn.Margin = margemGgn;

            var margemCodeL = lblCodeL.Margin;
            margemCodeL.Top += 11;
            margemCodeL.Left -= 12;
            lblCodeL.Margin = margemCodeL;

            var margemCodBarras = lblCodBarras.Margin;
            margemCodBarras.Top += 4;
            margemCodBarras.Left -= 10;
            lblCodBarras.Margin = margemCodBarras;

            lblEmbalagem.Foreground = preto;
        }

        private void btnGgnMenos_Click(object sender, RoutedEventArgs e)
        {
            // sldGgnL is negated while printing, so each click here moves the printed lot code and
            // GGN Y by one dot.
            sldGgnL.Value -= 1;
        }

        private void btnGgnMais_Click(object sender, RoutedEventArgs e)
        {
            sldGgnL.Value += 1;
        }
    }
}
