/*
 * Previews and prints a vertical 500 g grape label for the Selvitro or Maxima brand on an Argox
 * PPLA printer. Window_Loaded fills the producer and package lists. Each selection handler copies
 * its choice into a preview label (lblEmbalagem, lblGgn, lblCodeL, lblCodBarras), and the print
 * methods read those labels rather than the combo boxes. btnImprimir_Click checks the labels,
 * saves the slider margin, then runs the filled layout or the Copex layout depending on
 * chkPreenchida. Each layout builds a new Etiqueta and ImpressoraPpla, sends the same setup
 * commands, adds texts, lines and a barcode, and ends with Imprimir.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CalmeTor.WPF.Utils;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    public partial class EtiquetaSelvitroMaximaVerticalGP2015 : Window
    {
        /// <summary>
        /// A new instance is created on every print, so every setup command is sent again for each
        /// job.
        /// </summary>
        private ImpressoraPpla impressora;
        /// <summary>
        /// Rebuilt on each print from lblMargem and txtQuantidade; ImprimirLayoutCopex also adds
        /// its Margem to the logo position.
        /// </summary>
        private Etiqueta etiqueta;
        /// <summary>
        /// Holds only producers with Ativo set; it is the item source of cbProdutor.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// The last non-null producer picked in cbProdutor. It keeps its value when the selection
        /// becomes null. ImprimirLayoutCopex reads its exporter sigla to choose the address line.
        /// </summary>
        private Produtor _produtorSelecionado;
        /// <summary>
        /// Active 500 g packages that have a non-empty EAN, ordered by variety name; it is the item
        /// source of cbEmbalagem.
        /// </summary>
        private IList<Embalagem> _embalagens;
        /// <summary>
        /// Brand string passed to the constructor; only the constructor and the print methods
        /// branch on it.
        /// </summary>
        private string Tipo;

        /// <summary>
        /// t is the brand, "Selvitro" or "Maxima".
        /// </summary>
        public EtiquetaSelvitroMaximaVerticalGP2015(string t)
        {
            // Tipo is compared only with "Selvitro" and "Maxima". Any other value keeps the XAML
            // image, and the title then ends in "- ". A null value throws at the first Equals.
            Tipo = t;

            // Must run before the brand code below, because image1 and the preview labels are
            // created by the XAML load and are null until then.
            InitializeComponent();

            /* cores e imagem diferentes entre Selvitro e Maxima Vertical */
            if (Tipo.Equals("Selvitro"))
            {
                // Appends to the title set in XAML, so the window shows that title followed by the
                // brand.
                Title += "Selvitro Gold";
                // Pack URI to an image resource compiled into the CalmeTor assembly; it replaces
                // the preview image from XAML.
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));
                // Opaque black brush from RGB 0, 0, 0, used here only to recolour the package
                // name.
                Brush preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

                // Thickness is a struct, so each margin is copied, changed and assigned back;
                // changing lblGgn.Margin.Top in place would not compile.
                Thickness a;
                a = lblGgn.Margin;
                // Moves the GGN preview 9 down and 12 left of its XAML position;
                // chkPreenchida_Unchecked applies these same offsets again.
                a.Top += 9; a.Left -= 12;
                lblGgn.Margin = a;

                a = lblCodeL.Margin;
                // The L code preview moves 11 down and 12 left.
                a.Top += 11; a.Left -= 12;
                lblCodeL.Margin = a;

                a = lblCodBarras.Margin;
                // The barcode preview moves 4 down and 10 left.
                a.Top += 4; a.Left -= 10;
                lblCodBarras.Margin = a;

                // Only the colour changes here; the package text itself is set later in
                // cbEmbalagem_SelectionChanged.
                lblEmbalagem.Foreground = preto;
            }

            // This is a separate if, not else-if. The two strings differ, so at most one of the
            // two blocks runs.
            if (Tipo.Equals("Maxima"))
            {
                Title += "Maxima";
                // Maxima swaps only the image and the text colour; its preview labels keep their
                // XAML margins.
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));
                Brush preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                lblEmbalagem.Foreground = preto;
            }
        }

        #region EVENTOS
        /// <summary>
        /// Runs once when the window opens. The producer is selected before the date is set, so the
        /// date handler already finds a producer and fills the L code during load.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //carrega os produtores
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();

            // busca as embalagens 500g que tenham EAN e esteja ativa
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens()
                .Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean))
                .OrderBy(x => x.Variedade.Nome).ToList();

            // The list is bound before the configured producer is selected below.
            cbProdutor.ItemsSource = _listProdutores;

            // Setting SelectedItem raises cbProdutor_SelectionChanged, which loads that producer's
            // GGNs and sets _produtorSelecionado. The next statement assigns Focusable first and
            // copies the same value to IsHitTestVisible. When that value is false, the combo can
            // be neither clicked nor focused, so the configured producer stays selected.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            //liberado a troca de produtor para os administradores passar as etiquetas
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor ||
                 Configuracoes.Default.LoginUltimo.Equals("operador");

            // cbEmbalagem starts with no selection, so the package preview stays as it is in XAML
            // until the user picks a package.
            cbEmbalagem.ItemsSource = _embalagens;
            // Setting today's date raises dtColheita_SelectedDateChanged, which checks the date
            // and computes the L code for the producer chosen just above.
            dtColheita.SelectedDate = DateTime.Today;

            // Restores the margin saved by the last print; btnImprimir_Click writes it back.
            sldMargem.Value = Margens.Default.CumbucaCopacana;
        }

        /// <summary>
        /// Clears the package, GGN and date but keeps the producer. Each reset that changes a
        /// selection raises its handler, which empties the matching preview label, so validaDados
        /// then refuses to print.
        /// </summary>
        private void btnLimpar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // One step per click. The slider coerces its value into its Minimum to Maximum range,
            // so repeated clicks stop at either end.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void btnSair_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refreshes the GGN choices for the new producer. It does not recompute lblCodeL; only the
        /// date handler does that. After a producer change, the L code built for the earlier
        /// producer stays until the date changes.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The as cast yields null both when nothing is selected and when the item is not a
            // Produtor.
            var produtor = cbProdutor.SelectedItem as Produtor;
            if (produtor != null)
            {
                cbGgn.ItemsSource = produtor.Ggns;
                _produtorSelecionado = produtor;
            }
            else
            {
                // With no producer, the GGN list and its preview are emptied, but
                // _produtorSelecionado keeps the last producer.
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
        }

        /// <summary>
        /// Writes the package name and EAN into the preview. The form of the name depends on
        /// chkPreenchida at the moment of selection. Toggling the checkbox later does not run this
        /// handler again, so the text stays as it was built.
        /// </summary>
        private void cbEmbalagem_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;
            if (embalagem != null)
            {
                // Gives 20 when the name has no '/' and 14 otherwise. The branches below set the
                // size again, except for a filled package with a '/', which keeps 14.
                lblEmbalagem.FontSize = embalagem.Nome.IndexOf('/') < 0 ? 20 : 14;

                if (embalagem.Nome.IndexOf('/') < 0)
                {
                    lblEmbalagem.FontSize = 20;
                    // Preview position for a single-variety name; the print methods place their
                    // own text.
                    lblEmbalagem.Margin = new Thickness(325, 110, 0, 0);
                    lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                }
                else
                {
                    // Filled label: the name is rebuilt from the package Nome instead of the
                    // variety name.
                    if (chkPreenchida.IsChecked == true)
                    {
                        // Turns every '/' into a space and splits on spaces, then joins the first
                        // and third words. For "A B/C D" the words are A, B, C, D and the label
                        // reads "A + C". A name with fewer than three words throws
                        // IndexOutOfRangeException here. The result holds no '/', so the print
                        // methods take their single-name branch for it.
                        string[] em = String.Join(" ", embalagem.Nome.Split('/')).Split(' ');

                        lblEmbalagem.Text = em[0] + " + " + em[2];
                    }
                    else
                    {
                        /* senao for uma etiqueta preenchida */
                        lblEmbalagem.FontSize = 10;
                        // A mixed package on a non-filled label shows the variety name at size 10,
                        // slightly lower and further left than the single-name position.
                        lblEmbalagem.Margin = new Thickness(322, 118, 0, 0);
                        lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                    }

                }

                // Only an EAN of at least 12 characters is shown, which matches the Substring(0,
                // 12) in the print methods. A shorter EAN leaves the previous barcode text in
                // place.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                {
                    lblCodBarras.Content = embalagem.Ean;
                }
            }
            else
            {
                // With no package, both preview labels are emptied, so validaDados stops any
                // print.
                lblEmbalagem.Text = "";
                lblCodBarras.Content = "";
            }
        }

        private void cbGgn_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var ggn = cbGgn.SelectedItem as Ggn;
            // An empty GGN is accepted; validaDados does not look at lblGgn, so a label can print
            // with a blank GGN value.
            lblGgn.Text = ggn != null ? ggn.Numero : "";
        }

        private void dtColheita_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // se o produtor estiver selecionado, calcula o código L
            var produtor = cbProdutor.SelectedItem as Produtor;
            // Cleared first, so that a missing producer, exporter or date leaves lblCodeL empty,
            // which validaDados reports as a missing date.
            lblCodeL.Text = "";
            if (produtor != null && produtor.Exportador != null)
            {
                if (dtColheita.SelectedDate != null)
                {

                    // Only the date part is passed to Fachada.Trava.DataValida, which decides
                    // whether the harvest date is accepted.
                    if (Fachada.Trava.DataValida(((DateTime)dtColheita.SelectedDate).Date))
                    {
                        // CodigoL.Calcula builds the L code from the selected date, the exporter
                        // sigla and the producer code.
                        lblCodeL.Text = CodigoL.Calcula((DateTime)dtColheita.SelectedDate, produtor.Exportador.Sigla, produtor.Codigo);
                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        // Clearing the date raises this handler again. That second run empties
                        // lblCodeL and stops at the null-date check, so the message is not shown
                        // twice.
                        dtColheita.SelectedDate = null;
                    }
                }
            }
        }

        private void btnImprimir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Validation comes first, so the margin is saved only when a print is actually
            // attempted.
            if (validaDados())
            {
                // Convert.ToInt32 rounds the slider's double to the nearest integer, and halves go
                // to the even number (2.5 gives 2). The setting is saved before printing, so it is
                // kept even if the print then fails.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                if (chkPreenchida.IsChecked == true)
                {
                    // Checked runs the filled layout; unchecked runs ImprimirLayoutCopex.
                    ImprimirLayoutPreenchido();
                }
                else
                {
                    ImprimirLayoutCopex();
                }
            }
        }


        /// <summary>
        /// Checks only that the package name and the L code are non-empty.
        /// </summary>
        private bool validaDados()
        {
            bool validado = true;
            // Stays null when both checks pass, since the message box is then skipped.
            string msg = null;

            if (lblEmbalagem.Text.Equals(""))
            {
                msg = "Selecione uma embalagem";
                validado = false;
            }

            if (lblCodeL.Text.Equals(""))
            {
                msg = "Selecione uma data";
                validado = false;
            }

            // When both checks fail, the date message is the one shown, because it is assigned
            // last.
            if (!validado)
            {
                MessageBox.Show(msg, "Campos inválidos");
            }

            return validado;
        }

        #endregion

        #region IMPRIMIR
        /// <summary>
        /// Layout on a 320 by 210 label, using Arial throughout. The weight is size 22 bold and the
        /// name is size 14 bold. The name rows never move by brand; only Selvitro gets the extra
        /// line.
        /// </summary>
        private void ImprimirLayout2()
        {
            // The Convert.ToInt32 calls on lblMargem and txtQuantidade, and the Enum.Parse below,
            // run outside the try. Non-numeric text or an unknown port name therefore throws out
            // of the method instead of reaching the message box.
            etiqueta = new Etiqueta(320, 210, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text),
                3, Impressora.Enumeradores.Unidade.Milimetros);

            // Parsed from the saved port name whatever the method is, although only the "PPLA"
            // case uses it.
            Impressora.Enumeradores.ImpressoraPorta eImpPorta =
                  (Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // Both cases build an ImpressoraPpla; any method other than "PPLA" forces the USB
                // port.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, eImpPorta, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }

                // The same setup sequence opens every layout and is sent before any element. The
                // density comes from Configuracoes.Default.ImpressoraDensidade and the other
                // values are fixed.
                impressora.SensorTipo(Impressora.Enumeradores.ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                // The unit is set on the object and also sent with SetarUnidade; both use
                // millimetres.
                impressora.Unidade = Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                // Stored images and memory are cleared before this job's elements are sent.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Impressora.Enumeradores.Logica.Ou);

                // Every element uses HorarioDegrees90 rotation to match the vertical label.
                var ti1 = new Texto(20, 20, 0, 0, 6, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "01", "Musterweg 1, 12345 Musterstadt, Germany", true);
                var ti2 = new Texto(27, 20, 0, 0, 6, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Beispiel Fruchthandel AG", true);
                var ls1 = new Linha(39, 18, 1, 178);
                var ti3 = new Texto(40, 6, 0, 0, 6, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil", true);

                // Takes the first 12 characters of the barcode preview, so a 13-digit EAN loses
                // its last digit. If lblCodBarras holds fewer than 12 characters, Substring throws
                // and the catch shows the message.
                var cb = new ElementoCb(65, 205, 60, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), Impressora.Enumeradores.CodigoBarra.Desabilitado);

                var tiL1 = new Texto(65, 93, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "09", "L", true);
                // The L code is read from the preview label, which holds the value computed in
                // dtColheita_SelectedDateChanged.
                var tiL2 = new Texto(65, 20, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "10", lblCodeL.Text, true);
                var tiGGN1 = new Texto(76, 78, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN", true);
                // The GGN number comes from the preview label and may be empty.
                var tiGGN2 = new Texto(76, 5, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "08", lblGgn.Text, true);

                var ti4 = new Texto(87, 40, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE", true);
                var ti5 = new Texto(84, 29, 0, 0, 22, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I", true);
                var ti6 = new Texto(99, 38, 0, 0, 22, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "04", "500g", true);

                // The grape name in six languages, in pairs that share the first coordinate: 147,
                // 159 and 171.
                var textoDinamarques = new Texto(147, 37, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer", true);
                var textoFinlandes = new Texto(147, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön", true);

                var textoSueco = new Texto(159, 33, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor", true);
                var textoAlemao = new Texto(159, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben", true);

                var textoHolandes = new Texto(171, 34, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven", true);
                var textoIngles = new Texto(171, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes", true);

                // Elements are sent in a fixed order, and Imprimir at the end starts the job.
                impressora.ImprimirTexto(ti1);
                impressora.ImprimirTexto(ti2);
                impressora.ImprimirLinha(ls1);
                impressora.ImprimirTexto(ti3);
                impressora.ImprimirBarras(cb);

                impressora.ImprimirTexto(tiL1);
                impressora.ImprimirTexto(tiL2);
                impressora.ImprimirTexto(tiGGN1);
                impressora.ImprimirTexto(tiGGN2);

                impressora.ImprimirTexto(ti4);
                impressora.ImprimirTexto(ti5);
                impressora.ImprimirTexto(ti6);

                impressora.ImprimirTexto(textoDinamarques);
                impressora.ImprimirTexto(textoFinlandes);

                impressora.ImprimirTexto(textoSueco);
                impressora.ImprimirTexto(textoAlemao);

                impressora.ImprimirTexto(textoHolandes);
                impressora.ImprimirTexto(textoIngles);

                /* imprime a embalagem corretamente */
                if (Tipo.Equals("Selvitro"))
                {
                    // Only Selvitro gets this line before the name.
                    var l = new Linha(202, 0, 44, 210);
                    impressora.ImprimirLinha(l);
                }

                /* esta olhando se foi selecionada uma opção Preenchida ou nao */
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // For names longer than 9 characters, the second coordinate drops by 5 for
                    // each extra character, and once it is 4 or less it becomes 0. A 12-character
                    // name gives 50, then 45, 40, 35.
                    int ini = 9, val = 50;

                    for (int i = (lblEmbalagem.Text.Length); i > ini; i--)
                    { if (val <= 4) { val = 0; } else { val -= 5; } }
                    var gp = new Texto(205, val, 0, 0, 14, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "17", lblEmbalagem.Text, true);
                    impressora.ImprimirTexto(gp);
                }
                else
                {
                    // nome[0] with " /" appended goes on row 219 and nome[1] on row 201. Text
                    // after a second '/' is not printed, and a name that is only a '/' with
                    // nothing after it still yields two parts.
                    string[] nome = lblEmbalagem.Text.Split('/');

                    var tit = new Texto(201, 35, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "18", nome[1], false);
                    Texto tdc = null;
                    // A first part of exactly 17 characters starts at 23 instead of 32.
                    if (nome[0].Length == 17)
                    {
                        tdc = new Texto(219, 23, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "19", nome[0] + " /", true);
                    }
                    else
                    {
                        tdc = new Texto(219, 32, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "19", nome[0] + " /", true);
                    }

                    impressora.ImprimirTexto(tit);
                    impressora.ImprimirTexto(tdc);
                }

                // Any exception from the printer setup onward ends in the catch, which shows only
                // its message.
                impressora.Imprimir();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Full-text layout with Arial address lines and a Courier weight and name. Non-Selvitro
        /// types move the name rows by 8.
        /// </summary>
        private void ImprimirLayout()
        {
            // Same 320 by 210 label as ImprimirLayout2, with the address lines at size 7 instead
            // of 6.
            etiqueta = new Etiqueta(320, 210, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text),
                3, Impressora.Enumeradores.Unidade.Milimetros);

            Impressora.Enumeradores.ImpressoraPorta eImpPorta =
                  (Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, eImpPorta, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(Impressora.Enumeradores.ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Impressora.Enumeradores.Logica.Ou);

                // The first coordinates here differ from ImprimirLayout2 by a few units: 18 and 27
                // for the address lines, 39 for the rule.
                var ti1 = new Texto(18, 20, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "01", "Musterweg 1, 12345 Musterstadt, Germany", true);
                var ti2 = new Texto(27, 23, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Beispiel Fruchthandel AG", true);
                var ls1 = new Linha(39, 20, 1, 168);
                var ti3 = new Texto(40, 6, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil", true);

                var cb = new ElementoCb(65, 205, 65, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), Impressora.Enumeradores.CodigoBarra.Desabilitado);

                var tiL1 = new Texto(65, 93, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "09", "L", true);
                var tiL2 = new Texto(65, 20, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "10", lblCodeL.Text, true);
                var tiGGN1 = new Texto(76, 78, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN", true);
                var tiGGN2 = new Texto(76, 5, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "08", lblGgn.Text, true);

                var ti4 = new Texto(87, 40, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE", true);
                var ti5 = new Texto(84, 29, 0, 0, 22, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I", true);
                // The weight uses NARROW_12CPI_10x10 at size 26 on row 96, where ImprimirLayout2
                // uses Arial 22 on row 99.
                var ti6 = new Texto(96, 38, 0, 0, 26, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "04", "500g", true);

                // The language rows sit at 151, 163 and 175, four more than in ImprimirLayout2.
                var textoDinamarques = new Texto(151, 37, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer", true);
                var textoFinlandes = new Texto(151, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön", true);

                var textoSueco = new Texto(163, 33, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor", true);
                var textoAlemao = new Texto(163, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben", true);

                var textoHolandes = new Texto(175, 34, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven", true);
                var textoIngles = new Texto(175, 105, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes", true);

                impressora.ImprimirTexto(ti1);
                impressora.ImprimirTexto(ti2);
                impressora.ImprimirLinha(ls1);
                impressora.ImprimirTexto(ti3);
                impressora.ImprimirBarras(cb);

                impressora.ImprimirTexto(tiL1);
                impressora.ImprimirTexto(tiL2);
                impressora.ImprimirTexto(tiGGN1);
                impressora.ImprimirTexto(tiGGN2);

                impressora.ImprimirTexto(ti4);
                impressora.ImprimirTexto(ti5);
                impressora.ImprimirTexto(ti6);

                impressora.ImprimirTexto(textoDinamarques);
                impressora.ImprimirTexto(textoFinlandes);

                impressora.ImprimirTexto(textoSueco);
                impressora.ImprimirTexto(textoAlemao);

                impressora.ImprimirTexto(textoHolandes);
                impressora.ImprimirTexto(textoIngles);

                /* verifica se esta entre os relacionados e altera para ser impresso na mesma altura verticalmente 
                 * no Selvitro não muda a posição*/
                int valorMargem = 0;
                // Non-Selvitro labels move the name rows 8 lower on the first coordinate.
                // Selvitro keeps them and gets the extra line instead.
                if (Tipo.Equals("Selvitro"))
                {
                    var l = new Linha(198, 0, 42, 210);
                    impressora.ImprimirLinha(l);
                }
                else
                {
                    /* deslocamento para quem não for o Selvitro */
                    valorMargem = 8;
                }

                /* esta olhando se foi selecionada uma opção Preenchida ou nao */
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // Starts at 57 instead of 50. A 15-character name gives 57, then 52, 47, 42,
                    // 37, 32, 27.
                    int ini = 9, val = 57;

                    for (int i = (lblEmbalagem.Text.Length); i > ini; i--)
                    { if (val <= 4) { val = 0; } else { val -= 5; } }
                    // Row 203 minus valorMargem: 203 for Selvitro and 195 for any other brand.
                    var gp = new Texto(203 - valorMargem, val, 0, 0, 20, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text, true);
                    impressora.ImprimirTexto(gp);
                }
                else
                {
                    /* se chegar aqui, significa que é uma embalagem composta (preenchida ou nao) */
                    string[] nome = lblEmbalagem.Text.Split('/');

                    // Rows 200 and 218, each minus valorMargem, so a non-Selvitro label uses 192
                    // and 210.
                    var tit = new Texto(200 - valorMargem, 55, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "18", nome[1], false);
                    Texto tdc = null;
                    // With exactly 17 characters the first part starts at 43; otherwise it starts
                    // at 52.
                    if (nome[0].Length == 17)
                    {
                        tdc = new Texto(218 - valorMargem, 43, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }
                    else
                    {
                        tdc = new Texto(218 - valorMargem, 52, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }

                    impressora.ImprimirTexto(tit);
                    impressora.ImprimirTexto(tdc);
                }

                // Imprimir runs only when every element above was built without an exception.
                impressora.Imprimir();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Layout for an unchecked chkPreenchida on a 320 by 200 label. It prints the fixed texts,
        /// an exporter address line, the barcode, the L code, the GGN, the name rows and a bitmap
        /// logo.
        /// </summary>
        private void ImprimirLayoutCopex()
        {
            // The second size is 200 here, against 210 in the two layouts above, and the barcode's
            // second value is 200 to match. These conversions also run before the try.
            etiqueta = new Etiqueta(320, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text),
                3, Impressora.Enumeradores.Unidade.Milimetros);

            // An unknown port name throws here, outside the catch, even when the method is not
            // "PPLA".
            Impressora.Enumeradores.ImpressoraPorta eImpPorta =
                  (Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, eImpPorta, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(Impressora.Enumeradores.ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Impressora.Enumeradores.Logica.Ou);

                // The address block starts at rows 8 and 17, ten rows earlier than in
                // ImprimirLayout.
                var ti1 = new Texto(8, 15, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "01", "Musterweg 1, 12345 Musterstadt, Germany", true);
                var ti2 = new Texto(17, 18, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Beispiel Fruchthandel AG", true);
                var ls1 = new Linha(32, 15, 1, 168);
                // The origin line is shorter here and starts at 41.
                var ti3 = new Texto(43, 41, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien . Product of Brazil", true);

                // empresa responsável pelo produtor
                var exportador = (_produtorSelecionado.Exportador.Sigla.Equals("EBF")
                        ? "Exportadora A - Lote 1, Zona Rural - Cidade Exemplo - UF"
                        : "Exportadora B - Rodovia Exemplo, km 1 - Cidade Exemplo - UF");

                // The address is chosen by comparing the exporter sigla of _produtorSelecionado
                // with a fixed code. A null producer or exporter throws into the catch. The
                // element is built here but sent after the name rows, just before the logo.
                var ti3_1 = new Texto(33, 9, 0, 0, 6, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "40", string.Format("Exported by: {0}", exportador), true);

                // The first 12 preview characters again, as in the other layouts.
                var cb = new ElementoCb(65, 200, 65, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), Impressora.Enumeradores.CodigoBarra.Desabilitado);

                // Most second coordinates are 5 less than in ImprimirLayout: L at 88 instead of
                // 93, the L value at 15 instead of 20, GGN at 73 instead of 78.
                var tiL1 = new Texto(65, 88, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "09", "L", true);
                var tiL2 = new Texto(65, 15, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "10", lblCodeL.Text, true);
                var tiGGN1 = new Texto(76, 73, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN", true);
                var tiGGN2 = new Texto(76, 1, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "08", lblGgn.Text, true);

                var ti4 = new Texto(87, 35, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE", true);
                var ti5 = new Texto(84, 24, 0, 0, 22, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I", true);
                // The weight keeps NARROW_12CPI_10x10 at size 26 on row 96.
                var ti6 = new Texto(96, 33, 0, 0, 26, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "04", "500g", true);

                // Language pairs at rows 151, 163 and 175, each 5 less on the second coordinate
                // than in ImprimirLayout.
                var textoDinamarques = new Texto(151, 34, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer", true);
                var textoFinlandes = new Texto(151, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön", true);

                var textoSueco = new Texto(163, 28, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor", true);
                var textoAlemao = new Texto(163, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben", true);

                var textoHolandes = new Texto(175, 29, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven", true);
                var textoIngles = new Texto(175, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes", true);

                impressora.ImprimirTexto(ti1);
                impressora.ImprimirTexto(ti2);
                impressora.ImprimirLinha(ls1);
                impressora.ImprimirTexto(ti3);
                impressora.ImprimirBarras(cb);

                impressora.ImprimirTexto(tiL1);
                impressora.ImprimirTexto(tiL2);
                impressora.ImprimirTexto(tiGGN1);
                impressora.ImprimirTexto(tiGGN2);

                impressora.ImprimirTexto(ti4);
                impressora.ImprimirTexto(ti5);
                impressora.ImprimirTexto(ti6);

                impressora.ImprimirTexto(textoDinamarques);
                impressora.ImprimirTexto(textoFinlandes);

                impressora.ImprimirTexto(textoSueco);
                impressora.ImprimirTexto(textoAlemao);

                impressora.ImprimirTexto(textoHolandes);
                impressora.ImprimirTexto(textoIngles);

                /* imprime a embalagem corretamente */
                int valorMargem = 0;
                // Only Selvitro gets the line; the other types move the name rows by 8 instead.
                if (Tipo.Equals("Selvitro"))
                {
                    var l = new Linha(198, 0, 42, 205);
                    impressora.ImprimirLinha(l);
                }
                else
                {
                    /* deslocamento para quem não for o Selvitro */
                    valorMargem = 8;
                }

                /* esta olhando se foi selecionada uma opção Preenchida ou nao */
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // Same start and loop as in ImprimirLayout, except for the variety check
                    // below.
                    int ini = 9, val = 57;

                    /* item => bby */
                    var embalagem1 = cbEmbalagem.SelectedItem as Embalagem;
                    // Packages whose variety id is HAPPYVeggie, EasyIn or Baby start at 46 instead
                    // of 57 before the length shift. A 12-character Baby name gives 46, then 41,
                    // 36, 31.
                    var variedades = new List<int>() { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby };
                    if (embalagem1 != null && variedades.Contains(embalagem1.Variedade.VariedadeId))
                    {
                        val = 46;
                    }

                    for (int i = (lblEmbalagem.Text.Length); i > ini; i--)
                    { if (val <= 4) { val = 0; } else { val -= 5; } }
                    // Row 203 minus valorMargem, so 195 for a non-Selvitro label.
                    var gp = new Texto(203 - valorMargem, val, 0, 0, 20, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text, true);
                    impressora.ImprimirTexto(gp);
                }
                else
                {
                    string[] nome = lblEmbalagem.Text.Split('/');

                    // The second coordinates 50, 38 and 47 are each 5 less than in ImprimirLayout.
                    var tit = new Texto(200 - valorMargem, 50, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "18", nome[1], false);
                    Texto tdc = null;
                    if (nome[0].Length == 17)
                    {
                        tdc = new Texto(218 - valorMargem, 38, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }
                    else
                    {
                        tdc = new Texto(218 - valorMargem, 47, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }

                    impressora.ImprimirTexto(tit);
                    impressora.ImprimirTexto(tdc);
                }

                /* logo */
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img/GP_v.bmp");

                // The exporter line is the last text sent, after the name rows.
                impressora.ImprimirTexto(ti3_1);
                // The logo goes through the static Ppla call, not through impressora. Its first
                // coordinate is 45 plus etiqueta.Margem, so a Margem of 3 places it at 48. The
                // bitmap is read from img/GP_v.bmp under the application's base folder.
                Ppla.A_Get_Graphic_ColorBMP(45 + etiqueta.Margem, 8, 1, 'b', path);
                // Imprimir comes after the logo, so the logo is part of this job.
                impressora.Imprimir();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Layout for a checked chkPreenchida on a 320 by 200 label. It sends the barcode, the L
        /// code value, the GGN value and the name rows.
        /// </summary>
        private void ImprimirLayoutPreenchido()
        {
            // These conversions and the Enum.Parse below run before the try, as in the other
            // layouts.
            etiqueta = new Etiqueta(320, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text),
                3, Impressora.Enumeradores.Unidade.Milimetros);

            Impressora.Enumeradores.ImpressoraPorta eImpPorta =
                  (Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, eImpPorta, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(Impressora.Enumeradores.ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Impressora.Enumeradores.Logica.Ou);

                // Same address block positions as ImprimirLayoutCopex.
                var ti1 = new Texto(8, 15, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "01", "Musterweg 1, 12345 Musterstadt, Germany", true);
                var ti2 = new Texto(17, 18, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Beispiel Fruchthandel AG", true);
                var ls1 = new Linha(30, 15, 1, 168);
                var ti3 = new Texto(43, 37, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien . Oprindelsesland Brasilien", true);
                // This layout uses two origin lines at rows 43 and 33, both starting at 37.
                var ti3_1 = new Texto(33, 37, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "40", "Product of Brazil . Kraj pochodzenia Brazylia", true);

                // The barcode row is 62 here, 3 less than in ImprimirLayoutCopex.
                var cb = new ElementoCb(62, 200, 65, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), Impressora.Enumeradores.CodigoBarra.Desabilitado);

                var tiL1 = new Texto(65, 88, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "09", "L", true);
                // The L and GGN values are size 7 here, against 8 in the other layouts.
                var tiL2 = new Texto(65, 20, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "10", lblCodeL.Text, true);
                var tiGGN1 = new Texto(76, 73, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN", true);
                // The GGN value sits on row 78, 2 more than its caption.
                var tiGGN2 = new Texto(78, 1, 0, 0, 7, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "08", lblGgn.Text, true);

                var ti4 = new Texto(87, 35, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE", true);
                var ti5 = new Texto(84, 24, 0, 0, 22, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I", true);
                var ti6 = new Texto(96, 33, 0, 0, 26, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "04", "500g", true);

                var textoDinamarques = new Texto(151, 34, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer", true);
                var textoFinlandes = new Texto(151, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön", true);

                var textoSueco = new Texto(163, 28, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor", true);
                var textoAlemao = new Texto(163, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben", true);

                var textoHolandes = new Texto(175, 29, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven", true);
                var textoIngles = new Texto(175, 100, 0, 0, 8, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.FonteDefaultArial, Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes", true);




                // Sent first, then the L code and GGN values, then the name rows.
                impressora.ImprimirBarras(cb);

                impressora.ImprimirTexto(tiL2);
                impressora.ImprimirTexto(tiGGN2);

                /* verifica se esta entre os relacionados e altera para ser impresso na mesma altura verticalmente 
                 * no Selvitro não muda a posição*/
                int valorMargem = 0;
                // Selvitro keeps valorMargem at 0; any other brand moves the name rows 8 lower on
                // the first coordinate, so 197 becomes 189.
                if (Tipo.Equals("Selvitro"))
                {
                    var l = new Linha(198, 0, 42, 215);
                }
                else
                {
                    /* deslocamento para quem não for o Selvitro */
                    valorMargem = 8;
                }
                /* esta olhando se foi selecionada uma opção Preenchida ou nao */
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // A mixed package chosen while chkPreenchida was checked lands in this branch,
                    // because its "A + C" text holds no '/'.
                    int ini = 9, val = 57;

                    /* item => bby */
                    var embalagem1 = cbEmbalagem.SelectedItem as Embalagem;
                    // Same variety set as in ImprimirLayoutCopex; those varieties start at 46.
                    var variedades = new List<int>() { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby };
                    if (embalagem1 != null && variedades.Contains(embalagem1.Variedade.VariedadeId))
                    {
                        val = 46;
                    }

                    for (int i = (lblEmbalagem.Text.Length); i > ini; i--)
                    { if (val <= 4) { val = 0; } else { val -= 5; } }
                    // Row 197 minus valorMargem, 6 less than in ImprimirLayoutCopex.
                    var gp = new Texto(197 - valorMargem, val, 0, 0, 20, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text, true);
                    impressora.ImprimirTexto(gp);
                }
                else
                {
                    string[] nome = lblEmbalagem.Text.Split('/');

                    // In this slash branch the rows are 197 and 213, each minus valorMargem.
                    var tit = new Texto(197 - valorMargem, 50, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "18", nome[1], false);
                    Texto tdc = null;
                    // With exactly 17 characters the first part starts at 38; otherwise it starts
                    // at 47.
                    if (nome[0].Length == 17)
                    {
                        tdc = new Texto(213 - valorMargem, 38, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }
                    else
                    {
                        tdc = new Texto(213 - valorMargem, 47, 0, 0, 11, Impressora.Enumeradores.Orientacao.HorarioDegrees90, Impressora.Enumeradores.FonteNomes.NARROW_12CPI_10x10, Impressora.Enumeradores.FonteEstilo.Normal, "19", nome[0] + " /", true);
                    }

                    impressora.ImprimirTexto(tit);
                    impressora.ImprimirTexto(tdc);
                }

                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img/GP_v.bmp");
                // Imprimir starts the job; exceptions from setup onward go to the catch below.
                impressora.Imprimir();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CalmeTor");
            }
        }

        #endregion

        /// <summary>
        /// Switches the preview to the filled-label artwork for either brand. It places the GGN, L
        /// code and barcode previews at fixed margins and does not rebuild the package name.
        /// </summary>
        private void chkPreenchida_Checked(object sender, RoutedEventArgs e)
        {
            image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/CGGP.png"));
            Brush preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));

            Thickness a;
            a = lblGgn.Margin;
            // Absolute values, unlike the relative shifts used in the constructor and in
            // chkPreenchida_Unchecked.
            a.Top = 239; a.Left = 467;
            lblGgn.Margin = a;

            a = lblCodeL.Margin;
            a.Top = 251; a.Left = 450;
            lblCodeL.Margin = a;

            a = lblCodBarras.Margin;
            // Only these three labels move; lblEmbalagem keeps the margin set by
            // cbEmbalagem_SelectionChanged.
            a.Top = 255; a.Left = 343;
            lblCodBarras.Margin = a;
            lblEmbalagem.Foreground = preto;
        }

        /// <summary>
        /// Applies the same relative shifts as the Selvitro constructor, starting from the fixed
        /// margins set on check. GGN moves from top 239, left 467 to 248, 455. The L code moves
        /// from 251, 450 to 262, 438. The barcode moves from 255, 343 to 259, 333.
        /// </summary>
        private void chkPreenchida_Unchecked(object sender, RoutedEventArgs e)
        {
            // The preview image is reset to the Selvitro artwork whatever Tipo is.
            image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));
            Brush preto = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            Thickness a;

            a = lblGgn.Margin;
            a.Top += 9; a.Left -= 12;
            lblGgn.Margin = a;

            a = lblCodeL.Margin;
            a.Top += 11; a.Left -= 12;
            lblCodeL.Margin = a;

            a = lblCodBarras.Margin;
            a.Top += 4; a.Left -= 10;
            lblCodBarras.Margin = a;

            // As in the other handlers, this changes only the colour and leaves the package text
            // as it was.
            lblEmbalagem.Foreground = preto;
        }
    }
}
