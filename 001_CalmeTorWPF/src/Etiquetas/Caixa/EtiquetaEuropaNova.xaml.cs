/*
 * Drives a window that collects the choices for a box label (producer, packaging, caliber, color,
 * bag, box, area, Ggn and packing date), copies each choice into on-screen label fields and prints
 * the label on a printer through the PPLA driver. The selection handlers cascade. Choosing a
 * producer sets _produtor and narrows the packaging list to the varieties found in that producer's
 * areas. Choosing a packaging then fills the caliber, color, bag, box and area lists, but only
 * once _produtor is set. Caliber, color, bag, box and date changes call MontarCodBarras, which
 * looks up the product, stores it in _produto and builds the barcode text. Printing checks
 * _produto, an area and a date, rebuilds the barcode, and then one of two layout methods reads the
 * on-screen fields to place text, lines and a Code128 barcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Caixa
{
    /// <summary>
    /// Interaction logic for EtiquetaEuropaNova.xaml
    /// </summary>
    public partial class EtiquetaEuropaNova : Window
    {
        /// <summary>
        /// Only active importers, loaded once in Window_Loaded and used as the importer combo's
        /// items.
        /// </summary>
        private IList<Importador> _listImportadores;
        /// <summary>
        /// Active packagings flagged Europa, sorted by name. This is only the first item list:
        /// selecting a producer replaces cbEmbalagem's items with a query narrowed to that
        /// producer's varieties.
        /// </summary>
        private IList<Embalagem> _listEmbalagens;
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Created up front because cbProdutor_SelectionChanged calls Clear on it and refills it
        /// for each producer. It holds each variety from the producer's areas once, and the
        /// packaging list is filtered against it.
        /// </summary>
        private IList<Variedade> _listVariedades = new List<Variedade>();

        /// <summary>
        /// Set only by MontarCodBarras and cleared by btnLimpar_Click. A non-null value is what
        /// lets btnImprimir_Click go on to print.
        /// </summary>
        private Produto _produto;
        /// <summary>
        /// Selected packaging, read by cbEmbalagem_SelectionChanged to fill the dependent lists.
        /// MontarCodBarras reads the combo directly instead of this field.
        /// </summary>
        private Embalagem _embalagem;
        /// <summary>
        /// Selected producer. Its areas, Ggns, code and exporter feed the area and Ggn lists, the
        /// producer and exporter labels and part of the barcode text.
        /// </summary>
        private Produtor _produtor;
        /// <summary>
        /// Both are rebuilt on every print by the layout methods. They are kept in fields rather
        /// than locals, but no other method reads them.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaEuropaNova()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the combo lists and restores the defaults. The order matters: the producer list
        /// must be in place before a producer is selected, because that selection fires
        /// cbProdutor_SelectionChanged, which sets _produtor and replaces the packaging list.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtGgn.Visibility = Visibility.Visible;
            cbGgn.Visibility = Visibility.Visible;

            // The full-size layout is the default. btnImprimir_Click reports an error if neither
            // layout radio is checked.
            rdbNormal.IsChecked = true;

            _listImportadores = Fachada.Fachada.ObterTodosImportadores().Where(x => x.Ativo).ToList();
            cbImportador.ItemsSource = _listImportadores;

            _listEmbalagens =
                Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Ativo && x.Europa).OrderBy(x => x.Nome).ToList();
            cbEmbalagem.ItemsSource = _listEmbalagens;

            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            cbProdutor.ItemsSource = _listProdutores;

            // Selects the producer stored in the settings, which runs cbProdutor_SelectionChanged
            // and sets _produtor before the user picks a packaging.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // Both properties get the same value. When it is false the combo can neither be
            // clicked nor focused, so the producer stays fixed unless the settings allow a change
            // or the last login matches the one name tested here.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario.teste");

            // Setting today's date fires dtEmbalamento_SelectedDateChanged, which validates the
            // date and fills the day-of-year and year labels.
            dtEmbalamento.SelectedDate = DateTime.Today;

            // The margin slider starts from the saved CaixaEuropa margin. btnImprimir_Click writes
            // the slider value back before each print.
            sldMargem.Value = Margens.Default.CaixaEuropa;
        }

        /// <summary>
        /// Fills the lists that depend on the packaging. It needs both a packaging and a producer.
        /// If either is missing, the caliber, color, bag and box lists are emptied, so their
        /// handlers see null selections and clear their abbreviations.
        /// </summary>
        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _embalagem = cbEmbalagem.SelectedItem as Embalagem;

            if (_embalagem != null && _produtor != null)
            {
                lblEmbalagem.Text = _embalagem.Nome;
                lblSiglaVariedade.Text = _embalagem.Variedade.Sigla;

                // Each dependent list keeps only active entries, sorted by name. Replacing
                // ItemsSource drops the old selection, so the barcode is rebuilt only when a new
                // caliber, color, bag or box is picked.
                cbCalibre.ItemsSource = _embalagem.Calibres.Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
                cbCor.ItemsSource = _embalagem.Cores.Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
                cbSacola.ItemsSource = _embalagem.Sacolas.Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
                cbCaixa.ItemsSource = _embalagem.Caixas.Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
                // Narrows the areas to those whose variety id matches the packaging's variety. For
                // example, if the producer has areas with varieties 3 and 5 and the packaging is
                // variety 5, only the variety-5 areas stay.
                cbArea.ItemsSource =
                    _produtor.Areas.Where(x => x.Variedade.VariedadeId == _embalagem.Variedade.VariedadeId)
                        .OrderBy(x => x.Nome);
            }
            else
            {
                cbCalibre.ItemsSource = null;
                cbCor.ItemsSource = null;
                cbSacola.ItemsSource = null;
                cbCaixa.ItemsSource = null;
            }
        }

        /// <summary>
        /// The Ggn controls are made visible on both paths, so an importer choice does not hide
        /// them. Clearing the importer also clears the packaging selection, which cascades into
        /// cbEmbalagem_SelectionChanged and empties the dependent lists.
        /// </summary>
        private void cbImportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var importador = cbImportador.SelectedItem as Importador;

            txtGgn.Visibility = Visibility.Visible;
            cbGgn.Visibility = Visibility.Visible;

            if (importador != null)
            {
                txtGgn.Visibility = Visibility.Visible;
                cbGgn.Visibility = Visibility.Visible;
            }
            else
                cbEmbalagem.SelectedIndex = -1;
        }

        /// <summary>
        /// The caliber, color and bag handlers share one pattern: show the chosen abbreviation and
        /// rebuild the barcode, or blank the abbreviation when the selection is cleared.
        /// </summary>
        private void cbCalibre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var calibre = cbCalibre.SelectedItem as Calibre;

            if (calibre != null)
            {
                lblSiglaCalibre.Text = calibre.Sigla;
                // Every call to MontarCodBarras checks all five selections. Picking the first four
                // only clears the product and barcode text, and the product lookup runs once the
                // fifth is chosen.
                MontarCodBarras();
            }
            else
                lblSiglaCalibre.Text = "";
        }

        private void cbCor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cor = cbCor.SelectedItem as Cor;

            if (cor != null)
            {
                lblSiglaCor.Text = cor.Sigla;
                MontarCodBarras();
            }
            else
                lblSiglaCor.Text = "";
        }

        private void cbSacola_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var sacola = cbSacola.SelectedItem as Sacola;

            if (sacola != null)
            {
                lblSiglaSacola.Text = sacola.Sigla;
                MontarCodBarras();
            }
            else
                lblSiglaSacola.Text = "";
        }

        /// <summary>
        /// The box has no abbreviation label of its own. Its abbreviation is used only in the
        /// product lookup inside MontarCodBarras.
        /// </summary>
        private void cbCaixa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MontarCodBarras();
        }

        /// <summary>
        /// Rebinds everything that depends on the producer. A null selection changes nothing, so
        /// the previous lists stay bound.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _produtor = cbProdutor.SelectedItem as Produtor;

            if (_produtor != null)
            {
                // The producer code is padded to three digits, so code 7 shows as "007". The same
                // format is appended to the barcode text.
                lblCodProdutor.Text = _produtor.Codigo.ToString("D3");
                // Shows the exporter as abbreviation, hyphen and three-digit code. Exporter code
                // 12 gives the abbreviation followed by "-012".
                lblExportador.Text = string.Format("{0}-{1}", _produtor.Exportador.Sigla, _produtor.Exportador.Codigo.ToString("D3"));
                // The areas are unfiltered here. Choosing a packaging later narrows them to its
                // variety.
                cbArea.ItemsSource = _produtor.Areas.OrderBy(x => x.Nome);
                cbGgn.ItemsSource = _produtor.Ggns;

                // Rebuilds the set of varieties the producer grows. Contains skips a variety
                // already added, so two areas of the same variety add it once.
                _listVariedades.Clear();
                foreach (var item in _produtor.Areas)
                {
                    if (!_listVariedades.Contains(item.Variedade))
                    {
                        _listVariedades.Add(item.Variedade);
                    }
                }

                // Only Europa, active packagings whose variety is in _listVariedades are offered.
                // A producer with no areas gets an empty packaging list.
                cbEmbalagem.ItemsSource =
                           Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Europa && x.Ativo).Where(x => _listVariedades.Contains(x.Variedade)).OrderBy(x => x.Nome);
                cbGgn.ItemsSource = _produtor.Ggns;
            }
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ggn = cbGgn.SelectedItem as Ggn;

            if (ggn != null)
            {
                lblGgn.Text = ggn.Numero;
            }
            else
                lblGgn.Text = "";
        }

        /// <summary>
        /// The area fills two fields used by the label. Printing is refused while lblCodAdabAdagro
        /// is empty, so choosing an area is required.
        /// </summary>
        private void cbArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var area = cbArea.SelectedItem as Area;

            if (area != null)
            {
                // The area id is left-padded with zeros to four characters, so id 12 shows as
                // "0012".
                lblArea.Text = area.AreaId.ToString().PadLeft(4, '0');
                lblCodAdabAdagro.Text = area.AdabAdagro;
            }
            else
            {
                lblArea.Text = "";
                lblCodAdabAdagro.Text = "";
            }
        }

        /// <summary>
        /// Validates and shows the packing date, then rebuilds the barcode, which ends in this
        /// date.
        /// </summary>
        private void dtEmbalamento_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dtEmbalamento.SelectedDate != null)
            {
                // Trava.DataValida decides whether this date is accepted. A rejected date shows a
                // message and clears the picker.
                if (Trava.DataValida(dtEmbalamento.SelectedDate.Value.Date))
                {
                    // The day of the year is padded to three digits. For example, day 45 gives
                    // "045 Dias decorridos." and the next line takes its first three characters,
                    // "045", for the label field.
                    lblQtdDiasDecorridos.Content = dtEmbalamento.SelectedDate.Value.DayOfYear.ToString("D3") + " Dias decorridos.";
                    lblQtdDias.Text = lblQtdDiasDecorridos.Content.ToString().Substring(0, 3);
                    lblAno.Text = dtEmbalamento.SelectedDate.Value.Year.ToString();

                    MontarCodBarras();
                }
                else
                {
                    MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    // Clearing the date fires this handler again and takes the null branch, which
                    // blanks the day and year fields.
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
        /// Resets the form through the combo handlers: setting each index to -1 fires its
        /// SelectionChanged. The importer reset also clears the packaging, which empties the
        /// caliber, color, bag and box lists. The producer selection and the margin are kept.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            _produto = null;

            cbImportador.SelectedIndex = -1;
            cbEmbalagem.SelectedIndex = -1;
            cbArea.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtEmbalamento.SelectedDate = null;

            lblEmbalagem.Text = "";
            lblSiglaCalibre.Text = "";
            lblSiglaCor.Text = "";
            lblSiglaSacola.Text = "";
            lblArea.Text = "";
            lblGgn.Text = "";
            lblCodProduto.Text = "";
            lblCodBarra.Text = "";
            lblSiglaVariedade.Text = "";
        }

        /// <summary>
        /// Builds the product code and the barcode text from the current selections and stores the
        /// product found in _produto. If any of the five selections is missing, the product and
        /// both text fields are cleared.
        /// </summary>
        private void MontarCodBarras()
        {
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;
            var calibre = cbCalibre.SelectedItem as Calibre;
            var cor = cbCor.SelectedItem as Cor;
            var sacola = cbSacola.SelectedItem as Sacola;
            var caixa = cbCaixa.SelectedItem as CalmeTor.Data.Entidades.Caixa;

            if (embalagem != null && calibre != null && cor != null && sacola != null && caixa != null)
            {
                // Looks up the product by the packaging weight and by the abbreviations of
                // variety, color, caliber, box and bag. No match produces the invalid-combination
                // message below.
                _produto = Fachada.Fachada.ObterProdutoPorFiltro(embalagem.Peso, embalagem.Variedade.Sigla, cor.Sigla, calibre.Sigla, caixa.Sigla, sacola.Sigla);

                if (_produto != null)
                {
                    // The barcode text ends with the packing date, so it is built only when a date
                    // is set.
                    if (dtEmbalamento.SelectedDate != null)
                    {
                        lblCodProduto.Text = _produto.ProdutoId.ToString();

                        // The barcode text joins the fixed prefix, the product id, the exporter
                        // abbreviation, the three-digit producer code and the date as ddMMyyyy.
                        // For example, product 57 and producer code 7 give the prefix, "57", the
                        // abbreviation, "007", then two-digit day, two-digit month and four-digit
                        // year.
                        string cod = "";

                        cod += "4045113";

                        cod += lblCodProduto.Text;
                        cod += _produtor.Exportador.Sigla;
                        cod += _produtor.Codigo.ToString("D3");
                        cod += dtEmbalamento.SelectedDate.Value.ToString("ddMMyyyy");

                        lblCodBarra.Text = cod;
                    }
                }
                else
                {
                    lblCodProduto.Text = "";
                    lblCodBarra.Text = "";

                    MessageBox.Show("Combinação inválida!", "CalmeTor");
                }
            }
            else
            {
                lblCodProduto.Text = "";
                lblCodBarra.Text = "";
                _produto = null;
            }
        }

        /// <summary>
        /// Prints after these checks in order: a product exists, an area was chosen (which filled
        /// the registration code), and a date is set. Any failed check shows a message and returns
        /// before the margin is saved.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (_produto != null)
            {
                if (string.IsNullOrEmpty(lblCodAdabAdagro.Text))
                {
                    MessageBox.Show("Obrigatório informar uma unidade produtora!", "CalmeTor");
                    return;
                }

                if (dtEmbalamento.SelectedDate == null)
                {
                    MessageBox.Show("Necessário selecionar data!", "CalmeTor");
                    return;
                }

                // The slider value is rounded to an integer by Convert.ToInt32 and saved, so the
                // next Window_Loaded starts from this margin.
                Margens.Default.CaixaEuropa = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                // Rebuilt right before printing, so the barcode and the product number match the
                // current selections and date. The print layouts read their values from these
                // on-screen fields. When the current selections give no product, the rebuild
                // clears _produto and nothing is printed.
                this.MontarCodBarras();

                if (_produto == null)
                {
                    MessageBox.Show("Combinação inválida!", "CalmeTor");
                    return;
                }

                // The radio buttons pick the layout. The two layout methods differ only in label
                // size, coordinates and font sizes.
                if (rdbNormal.IsChecked == true)
                {
                    this.ImprimirLayout();
                    return;
                }

                if (rdbMini.IsChecked == true)
                {
                    this.ImprimirMiniLayout();
                    return;
                }

                MessageBox.Show("Erro ao selecionar tipo de etiqueta", "CalmeTor");
                return;
            }

            MessageBox.Show("Combinação inválida!", "CalmeTor");
        }

        /// <summary>
        /// The buttons move the slider one step. The layout methods read the margin from
        /// lblMargem.Text, not from the slider.
        /// </summary>
        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        /// <summary>
        /// Prints the full-size label. Everything printed is read from the window's text fields, so
        /// MontarCodBarras must have run first. Any exception in the try block, including
        /// non-numeric margin or quantity text, is shown as a message box and no label is sent.
        /// </summary>
        private void ImprimirLayout()
        {
            // This parse runs before the try block. If the setting does not name an
            // ImpressoraPorta member, the exception leaves this method instead of reaching the
            // message box.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                // The margin passed is the margin text minus 10, and the copy count is the
                // quantity text. Both go through Convert.ToInt32.
                etiqueta = new Etiqueta(400, 300, Convert.ToInt32(lblMargem.Text) - 10, Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                // Every method uses the PPLA driver. Only "PPLA" uses the configured port, and any
                // other value sends the job to ApiDriverDefault.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.ApiDriverDefault, true, 10, Unidade.Milimetros);
                        break;
                }

                // Printer setup runs before any element is added: gap sensor, gap size, backfeed,
                // vertical centering on the label height, system settings, millimetre units, then
                // clearing stored images and memory and applying speed, temperature and logic
                // mode.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                // The same density setting is stored in the Temperatura property and also sent by
                // SetarTemperatura below.
                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);

                // A "B" is put in front of the barcode text before it becomes the Code128 data. An
                // empty lblCodBarra leaves only that "B".
                ElementoCb elementoCodigoBarras1 = new ElementoCb(62, 15, 72, Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 2, "B" + lblCodBarra.Text, CodigoBarra.Numerico);

                // Each Texto gets a two-digit id string, different for every element. Elements
                // built from txb fields print the fixed captions, and those built from lbl fields
                // print the values the handlers filled in.
                Texto elementoTextoVariedade = new Texto(29, 90, 15, 48, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "01", txbVariedade.Text, true);

                Texto elementoTextoEmbalagem = new Texto(29, 102, 22, 324, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "02", lblEmbalagem.Text, false);

                Texto elementoTextoCor = new Texto(28, 140, 15, 52, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "03", txbCor.Text, true);
                Texto elementoTextoCalibre1 = new Texto(94, 128, 15, 21, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "04", txbCalibre1.Text, true);
                Texto elementoTextoCalibre2 = new Texto(86, 140, 15, 35, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", txbCalibre2.Text, true);
                Texto elementoTextoSacola = new Texto(134, 140, 15, 32, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", txbSacola.Text, true);
                Texto elementoTextoQtdDias = new Texto(187, 140, 15, 18, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "07", txbQtdDias.Text, true);
                Texto elementoTextoAno = new Texto(216, 140, 15, 31, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", txbAno.Text, true);

                Texto elementoTextoXCor = new Texto(47, 156, 19, 11, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", lblSiglaCor.Text, false);
                Texto elementoTextoXCalibre = new Texto(92, 156, 19, 22, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblSiglaCalibre.Text, false);
                Texto elementoTextoXSacola = new Texto(124, 156, 19, 55, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "11", lblSiglaSacola.Text, false);
                Texto elementoTextoXQtdDias = new Texto(185, 156, 19, 27, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "12", lblQtdDias.Text, false);
                Texto elementoTextoXAno = new Texto(217, 156, 19, 36, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "13", lblAno.Text, false);

                Texto elementoTextoArea = new Texto(73, 186, 15, 120, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "14", txbArea.Text, true);
                Texto elementoTextoXArea = new Texto(120, 203, 19, 36, 13, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "15", lblArea.Text, false);

                Texto elementoTextoProdutor = new Texto(273, 139, 15, 55, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "16", txbProdutor.Text, true);
                Texto elementoTextoExportador = new Texto(344, 139, 15, 65, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", txbExportador.Text, true);

                Texto elementoTextoXProdutor = new Texto(282, 154, 29, 39, 18, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "18", lblCodProdutor.Text, false);
                Texto elementoTextoXExportador = new Texto(335, 155, 24, 85, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", lblExportador.Text, true);

                Texto elementoTextoAdabAdagro = new Texto(271, 201, 15, 20, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "20", txbAdabAdagro.Text, true);
                Texto elementoTextoXAdabAdagro = new Texto(295, 201, 15, 112, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "22", lblCodAdabAdagro.Text, false);

                Texto elementoTextoGgn = new Texto(263, 217, 15, 30, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "23", txbGgn.Text, true);
                Texto elementoTextoXGgn = new Texto(294, 217, 15, 91, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "25", lblGgn.Text, false);

                Texto elementoTextoClass1 = new Texto(296, 255, 24, 86, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "26", txbClass1.Text, true);

                Texto elementoTextoXCodProduto = new Texto(30, 250, 36, 108, 24, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "27", lblCodProduto.Text, false);

                Texto elementoTextoXSigVariedade = new Texto(166, 240, 56, 66, 36, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "28", lblSiglaVariedade.Text, false);

                // Alinhar adjusts the value elements against their captions, so these calls must
                // come before the elements are printed.
                elementoTextoXCalibre.Alinhar(elementoTextoCalibre2, Alinhamento.CentroV);
                elementoTextoXSacola.Alinhar(elementoTextoSacola, Alinhamento.CentroV);
                elementoTextoXExportador.Alinhar(elementoTextoExportador, Alinhamento.CentroV);

                // The three lines have the same arguments in the mini layout, scaled to its
                // smaller label.
                Linha elementoLinha1 = new Linha(258, 299, 2, 171, 'N');
                Linha elementoLinha2 = new Linha(257, 230, 237, 2, 'N');
                Linha elementoLinha3 = new Linha(145, 300, 2, 71, 'N');

                impressora.ImprimirBarras(elementoCodigoBarras1);

                impressora.ImprimirTexto(elementoTextoVariedade);
                impressora.ImprimirTexto(elementoTextoEmbalagem);
                impressora.ImprimirTexto(elementoTextoCor);
                impressora.ImprimirTexto(elementoTextoCalibre1);
                impressora.ImprimirTexto(elementoTextoCalibre2);
                impressora.ImprimirTexto(elementoTextoSacola);
                impressora.ImprimirTexto(elementoTextoQtdDias);
                impressora.ImprimirTexto(elementoTextoAno);

                impressora.ImprimirTexto(elementoTextoXCor);
                impressora.ImprimirTexto(elementoTextoXCalibre);
                impressora.ImprimirTexto(elementoTextoXSacola);
                impressora.ImprimirTexto(elementoTextoXQtdDias);
                impressora.ImprimirTexto(elementoTextoXAno);

                impressora.ImprimirTexto(elementoTextoArea);
                impressora.ImprimirTexto(elementoTextoXArea);
                impressora.ImprimirTexto(elementoTextoProdutor);
                impressora.ImprimirTexto(elementoTextoExportador);

                impressora.ImprimirTexto(elementoTextoXProdutor);
                impressora.ImprimirTexto(elementoTextoXExportador);

                impressora.ImprimirTexto(elementoTextoAdabAdagro);
                impressora.ImprimirTexto(elementoTextoXAdabAdagro);

                // The Ggn caption and value print only when a Ggn has been chosen. Without one,
                // both are left off the label.
                if (!string.IsNullOrEmpty(lblGgn.Text))
                {
                    impressora.ImprimirTexto(elementoTextoGgn);
                    impressora.ImprimirTexto(elementoTextoXGgn);
                }

                impressora.ImprimirTexto(elementoTextoClass1);

                impressora.ImprimirLinha(elementoLinha1);
                impressora.ImprimirLinha(elementoLinha3);
                impressora.ImprimirLinha(elementoLinha2);

                impressora.ImprimirTexto(elementoTextoXCodProduto);
                impressora.ImprimirTexto(elementoTextoXSigVariedade);

                // Imprimir comes last, after every element and line has been added.
                impressora.Imprimir();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Prints the small label with the same steps, checks and order as ImprimirLayout. Only the
        /// label size (300 and 200 here, 400 and 300 there), the coordinates, the font sizes and
        /// the barcode's sixth argument (1 here, 2 there) differ, so a field added to one layout
        /// needs a matching element here.
        /// </summary>
        private void ImprimirMiniLayout()
        {
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                etiqueta = new Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text) - 10, Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.ApiDriverDefault, true, 10, Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);

                // Uses the same "B" plus barcode text data as the full layout, with a smaller
                // height and position.
                ElementoCb elementoCodigoBarras1 = new ElementoCb(80, 9, 43, Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 1, "B" + lblCodBarra.Text, CodigoBarra.Numerico);

                Texto elementoTextoVariedade = new Texto(37, 54, 9, 28, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "01", txbVariedade.Text, true);
                Texto elementoTextoEmbalagem = new Texto(37, 61, 13, 194, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "02", lblEmbalagem.Text, false);

                Texto elementoTextoCor = new Texto(36, 84, 9, 31, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "03", txbCor.Text, true);
                Texto elementoTextoCalibre1 = new Texto(76, 76, 9, 12, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "04", txbCalibre1.Text, true);
                Texto elementoTextoCalibre2 = new Texto(71, 84, 9, 21, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", txbCalibre2.Text, true);
                Texto elementoTextoSacola = new Texto(100, 84, 9, 19, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", txbSacola.Text, true);
                Texto elementoTextoQtdDias = new Texto(132, 84, 9, 10, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "07", txbQtdDias.Text, true);
                Texto elementoTextoAno = new Texto(149, 84, 9, 18, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", txbAno.Text, true);

                Texto elementoTextoXCor = new Texto(48, 93, 11, 6, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", lblSiglaCor.Text, false);
                Texto elementoTextoXCalibre = new Texto(75, 93, 11, 13, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblSiglaCalibre.Text, false);
                Texto elementoTextoXSacola = new Texto(94, 93, 11, 33, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "11", lblSiglaSacola.Text, false);
                Texto elementoTextoXQtdDias = new Texto(131, 93, 11, 16, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "12", lblQtdDias.Text, false);
                Texto elementoTextoXAno = new Texto(150, 93, 11, 21, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "13", lblAno.Text, false);

                Texto elementoTextoArea = new Texto(63, 111, 9, 72, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "14", txbArea.Text, true);
                Texto elementoTextoXArea = new Texto(92, 121, 11, 21, 7, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "15", lblArea.Text, false);

                Texto elementoTextoProdutor = new Texto(203, 83, 9, 33, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "16", txbProdutor.Text, true);
                Texto elementoTextoExportador = new Texto(246, 83, 9, 39, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", txbExportador.Text, true);

                Texto elementoTextoXProdutor = new Texto(209, 92, 17, 23, 10, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "18", lblCodProdutor.Text, false);
                Texto elementoTextoXExportador = new Texto(241, 93, 14, 51, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", lblExportador.Text, true);

                Texto elementoTextoAdabAdagro = new Texto(202, 120, 9, 12, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "20", txbAdabAdagro.Text, true);
                Texto elementoTextoXAdabAdagro = new Texto(217, 120, 9, 67, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "22", lblCodAdabAdagro.Text, false);

                Texto elementoTextoGgn = new Texto(200, 130, 9, 18, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "23", txbGgn.Text, true);
                Texto elementoTextoXGgn = new Texto(217, 130, 9, 54, 5, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "25", lblGgn.Text, false);

                Texto elementoTextoClass1 = new Texto(217, 173, 14, 51, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "26", txbClass1.Text, true);

                Texto elementoTextoXCodProduto = new Texto(38, 170, 21, 64, 14, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "27", lblCodProduto.Text, false);

                Texto elementoTextoXSigVariedade = new Texto(119, 164, 33, 39, 21, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "28", lblSiglaVariedade.Text, false);

                elementoTextoXCalibre.Alinhar(elementoTextoCalibre2, Alinhamento.CentroV);
                elementoTextoXSacola.Alinhar(elementoTextoSacola, Alinhamento.CentroV);
                elementoTextoXExportador.Alinhar(elementoTextoExportador, Alinhamento.CentroV);

                Linha elementoLinha1 = new Linha(174, 200, 1, 118, 'N');
                Linha elementoLinha2 = new Linha(174, 158, 164, 1, 'N');
                Linha elementoLinha3 = new Linha(107, 200, 1, 42, 'N');

                impressora.ImprimirBarras(elementoCodigoBarras1);

                impressora.ImprimirTexto(elementoTextoVariedade);
                impressora.ImprimirTexto(elementoTextoEmbalagem);
                impressora.ImprimirTexto(elementoTextoCor);
                impressora.ImprimirTexto(elementoTextoCalibre1);
                impressora.ImprimirTexto(elementoTextoCalibre2);
                impressora.ImprimirTexto(elementoTextoSacola);
                impressora.ImprimirTexto(elementoTextoQtdDias);
                impressora.ImprimirTexto(elementoTextoAno);

                impressora.ImprimirTexto(elementoTextoXCor);
                impressora.ImprimirTexto(elementoTextoXCalibre);
                impressora.ImprimirTexto(elementoTextoXSacola);
                impressora.ImprimirTexto(elementoTextoXQtdDias);
                impressora.ImprimirTexto(elementoTextoXAno);

                impressora.ImprimirTexto(elementoTextoArea);
                impressora.ImprimirTexto(elementoTextoXArea);
                impressora.ImprimirTexto(elementoTextoProdutor);
                impressora.ImprimirTexto(elementoTextoExportador);

                impressora.ImprimirTexto(elementoTextoXProdutor);
                impressora.ImprimirTexto(elementoTextoXExportador);

                impressora.ImprimirTexto(elementoTextoAdabAdagro);
                impressora.ImprimirTexto(elementoTextoXAdabAdagro);

                // As in the full layout, the Ggn caption and value are skipped when no Ggn is
                // selected.
                if (!string.IsNullOrEmpty(lblGgn.Text))
                {
                    impressora.ImprimirTexto(elementoTextoGgn);
                    impressora.ImprimirTexto(elementoTextoXGgn);
                }

                impressora.ImprimirTexto(elementoTextoClass1);

                impressora.ImprimirLinha(elementoLinha1);
                impressora.ImprimirLinha(elementoLinha3);
                impressora.ImprimirLinha(elementoLinha2);

                impressora.ImprimirTexto(elementoTextoXCodProduto);
                impressora.ImprimirTexto(elementoTextoXSigVariedade);

                impressora.Imprimir();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }
    }
}
