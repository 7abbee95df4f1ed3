/*
 * Drives a WPF window that fills in a United States box label and sends it to a PPLA label
 * printer. Window_Loaded fills the combo boxes from the Fachada queries, keeping only active
 * records, and each selection handler copies the chosen item's codes into on-screen labels. The
 * producer and packaging together fill the caliber, bag, colour, box and area lists. Changes to
 * caliber, colour, bag, box and date can call MontarCodBarras, which looks up the product for the
 * five selections and builds the barcode text. Printing rebuilds that text first; ImprimirLayout
 * then reads the label texts back and places each at a fixed position, so what is printed is
 * whatever the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Caixa
{
    /// <summary>
    /// Interaction logic for EtiquetaEstadosUnidos.xaml
    /// </summary>
    public partial class EtiquetaEstadosUnidos
    {
        /// <summary>
        /// The active importers, packagings and producers are kept as the sources of their combo
        /// boxes.
        /// </summary>
        private IList<Importador> _listImportadores;
        private IList<Embalagem> _listEmbalagens;
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// The product found by MontarCodBarras for the current selections, or null.
        /// btnImprimir_Click refuses to print while it is null.
        /// </summary>
        private Produto _produto;
        /// <summary>
        /// The producer chosen in cbProdutor. cbEmbalagem_SelectionChanged fills no dependent lists
        /// without it, and MontarCodBarras puts its exporter sigla and code into the barcode.
        /// </summary>
        private Produtor _produtor;
        /// <summary>
        /// Set by cbEmbalagem_SelectionChanged. MontarCodBarras reads the packaging straight from
        /// cbEmbalagem instead.
        /// </summary>
        private Embalagem _embalagem;
        /// <summary>
        /// Both the printer and the label are created anew on each ImprimirLayout call.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaEstadosUnidos()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active importers are offered.
            _listImportadores = Fachada.Fachada.ObterTodosImportadores().Where(x => x.Ativo).ToList();
            cbImportador.ItemsSource = _listImportadores;

            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo == true).ToList();
            cbProdutor.ItemsSource = _listProdutores;

            // Preselects the producer whose id is stored in the settings. When the item is
            // matched, this runs cbProdutor_SelectionChanged and sets _produtor before any
            // packaging is chosen.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer box takes mouse and focus only when the settings allow a producer
            // change or the last login equals the fixed support name. Otherwise the preselected
            // producer stays locked.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("suporte");

            _listEmbalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
            // The whole active list is kept in _listEmbalagens, ordered by name, but the combo
            // shows only packagings whose Usa flag is set.
            cbEmbalagem.ItemsSource = _listEmbalagens.Where(x => x.Usa);

            // Setting today's date runs the date handler, which checks the date and writes the
            // packed-on text.
            dtEmbalamento.SelectedDate = DateTime.Today;

            // The slider starts from the saved margin, which btnImprimir_Click stores back before
            // each print.
            sldMargem.Value = Margens.Default.CaixaEstadosUnidos;
        }

        private void cbImportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var importadorSelecionado = cbImportador.SelectedItem as Importador;
            if (importadorSelecionado != null)
            {
                // se o importador exige o GLOBAL GAP number na caixa deve mostrar o campo 'cbGgn'
                if (importadorSelecionado.GgnCaixa)
                {
                    txbGgn.Visibility = Visibility.Visible;
                    cbGgn.Visibility = Visibility.Visible;
                }
                else
                {
                    txbGgn.Visibility = Visibility.Hidden;
                    cbGgn.Visibility = Visibility.Hidden;
                    // Hidden rather than Collapsed keeps the layout space. Clearing the GGN
                    // selection empties lblGgn through cbGgn_SelectionChanged, and ImprimirLayout
                    // skips both GGN lines while lblGgn is empty.
                    cbGgn.SelectedIndex = -1;
                }

                lblSiglaImportador.Text = importadorSelecionado.Sigla;
            }
            else
            {
                // With no importer, the packaging selection is cleared. Through
                // cbEmbalagem_SelectionChanged, that in turn empties the caliber, bag, colour and
                // box lists.
                cbEmbalagem.SelectedIndex = -1;
            }
        }

        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _embalagem = cbEmbalagem.SelectedItem as Embalagem;

            // Dependent lists are filled only when both a packaging and a producer are chosen,
            // because the area list comes from the producer. Otherwise the four packaging lists
            // are emptied, while the area list and lblEmbalagem keep their values.
            if (_embalagem != null && _produtor != null)
            {
                lblEmbalagem.Text = _embalagem.Nome;
                cbCalibre.ItemsSource = _embalagem.Calibres;
                cbSacola.ItemsSource = _embalagem.Sacolas;
                cbCor.ItemsSource = _embalagem.Cores;
                cbCaixa.ItemsSource = _embalagem.Caixas;
                // Offers only the producer's areas whose variety matches the packaging's variety,
                // ordered by name. A later producer change replaces this list with all of that
                // producer's areas.
                cbArea.ItemsSource = _produtor.Areas.Where(x => x.Variedade.VariedadeId == _embalagem.Variedade.VariedadeId).OrderBy(x => x.Nome);

            }
            else
            {
                cbCalibre.ItemsSource = null;
                cbSacola.ItemsSource = null;
                cbCor.ItemsSource = null;
                cbCaixa.ItemsSource = null;
            }
        }

        private void cbCalibre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var calibre = cbCalibre.SelectedItem as Calibre;

            if (calibre != null)
            {
                // SiglaUsa is the caliber code shown and printed on the label. The barcode is
                // rebuilt only when a caliber is set.
                lblSiglaCalibre.Text = calibre.SiglaUsa;

                MontarCodBarras();
            }
            else
            {
                lblSiglaCalibre.Text = "";
            }
        }

        private void cbCor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Colour has no label of its own; it only feeds the product lookup in MontarCodBarras.
            MontarCodBarras();
        }

        private void cbSacola_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var sacola = cbSacola.SelectedItem as Sacola;

            if (sacola != null)
            {
                if (!string.IsNullOrEmpty(sacola.DescricaoEtiquetaUsa))
                {
                    // The first bag line is fixed text and the second is the bag's US description.
                    // ImprimirLayout prints both only when lblSacola2 is not empty.
                    lblSacola1.Text = "SLIDE RITE";
                    lblSacola2.Text = sacola.DescricaoEtiquetaUsa;

                    MontarCodBarras();
                }
                else
                {
                    // A bag without a US description blanks both lines and does not rebuild the
                    // barcode.
                    lblSacola1.Text = string.Empty;
                    lblSacola2.Text = string.Empty;
                }
            }
            else
            {
                lblSacola1.Text = string.Empty;
                lblSacola2.Text = string.Empty;
            }
        }

        private void cbCaixa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MontarCodBarras();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _produtor = cbProdutor.SelectedItem as Produtor;

            if (_produtor != null)
            {
                // The producer code is shown with at least three digits: 7 becomes "007".
                lblCodProdutor.Text = _produtor.Codigo.ToString().PadLeft(3, '0');
                // Sigla, dash, then a three-digit exporter code. Sigla "ABC" with code 5 gives
                // "ABC-005".
                lblExportador.Text = String.Format("{0}-{1}", _produtor.Exportador.Sigla, _produtor.Exportador.Codigo.ToString("D3"));
                // Lists all of the producer's areas, unlike the variety filter applied in
                // cbEmbalagem_SelectionChanged.
                cbArea.ItemsSource = _produtor.Areas.OrderBy(x => x.Nome);
                // The GGN list is filled whatever the importer; the importer only decides whether
                // it is visible.
                cbGgn.ItemsSource = _produtor.Ggns;
            }
            else
            {
                lblCodProdutor.Text = "";
                cbArea.ItemsSource = null;
                cbGgn.ItemsSource = null;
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

        private void cbArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var area = cbArea.SelectedItem as Area;

            if (area != null)
            {
                // The area id is padded to four digits: 12 gives "0012".
                lblArea.Text = area.AreaId.ToString().PadLeft(4, '0');
                lblCodAdabAdagro.Text = area.AdabAdagro;
            }
            else
            {
                lblArea.Text = "";
                lblCodAdabAdagro.Text = "";
            }
        }

        private void dtEmbalamento_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dtEmbalamento.SelectedDate != null)
            {
                // Trava.DataValida decides whether the date is accepted. A rejected date is
                // reported and the picker is cleared.
                if (Trava.DataValida(dtEmbalamento.SelectedDate.Value.Date))
                {
                    var cultureInfoAtual = System.Globalization.CultureInfo.CurrentCulture;
                    // The thread culture is switched to en-US around the formatting so that "MMM"
                    // yields English month abbreviations. It is then restored to the previous
                    // culture.
                    var cultureInfoUsa = new System.Globalization.CultureInfo("en-US");
                    Thread.CurrentThread.CurrentCulture = cultureInfoUsa;
                    // The month is upper-cased after formatting. The fifth of March gives "PACKED
                    // ON MAR 05, " followed by the four-digit year.
                    lblDtEmbalamento.Text = String.Format("PACKED ON {0} {1:dd}, {2:yyyy}", dtEmbalamento.SelectedDate.Value.ToString("MMM").ToUpper(), dtEmbalamento.SelectedDate, dtEmbalamento.SelectedDate);
                    Thread.CurrentThread.CurrentCulture = cultureInfoAtual;

                    MontarCodBarras();
                }
                else
                {
                    MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    // Clearing the date runs this handler again with null, which does nothing, so
                    // lblDtEmbalamento keeps its previous text.
                    dtEmbalamento.SelectedDate = null;
                }
            }
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the importer also clears the packaging through
            // cbImportador_SelectionChanged. Clearing the date does not blank the date label, so
            // that is done below.
            cbImportador.SelectedIndex = -1;
            dtEmbalamento.SelectedDate = null;

            lblEmbalagem.Text = "";
            lblSiglaCalibre.Text = "";
            lblSiglaImportador.Text = "";
            lblArea.Text = "";
            lblCodAdabAdagro.Text = "";
            lblCodProduto.Text = "";
            lblCodBarra.Text = "";
            lblDtEmbalamento.Text = "";

            // Atribuindo null(o produto não existe pra essa combinação)
            _produto = null;
        }

        private void MontarCodBarras()
        {
            // All five selections are read straight from the combos, so the result reflects the
            // screen at the moment of the call.
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;
            var calibre = cbCalibre.SelectedItem as Calibre;
            var sacola = cbSacola.SelectedItem as Sacola;
            var cor = cbCor.SelectedItem as Cor;
            var caixa = cbCaixa.SelectedItem as CalmeTor.Data.Entidades.Caixa;

            // All five selections are required. With any of them missing, the product code and
            // barcode are blanked and _produto is cleared.
            if (embalagem != null && calibre != null && sacola != null && caixa != null && cor != null)
            {
                // The product is looked up by packaging weight and variety sigla together with the
                // colour, caliber, box and bag siglas. A null result means no product exists for
                // this combination.
                _produto = Fachada.Fachada.ObterProdutoPorFiltro(embalagem.Peso, embalagem.Variedade.Sigla, cor.Sigla, calibre.Sigla, caixa.Sigla, sacola.Sigla);

                if (_produto != null)
                {
                    // Without a date, neither label is written. The date handler calls this method
                    // again once a valid date is picked.
                    if (dtEmbalamento.SelectedDate != null)
                    {
                        lblCodProduto.Text = _produto.ProdutoId.ToString();

                        string codBarrasEan;

                        // The barcode text joins the fixed prefix, the product id, the exporter
                        // sigla, the three-digit producer code and the date as ddMMyyyy. Product
                        // 123, sigla "ABC", producer 7, packed on the fifth of March gives the
                        // prefix, then "123ABC0070503", then the year.
                        codBarrasEan = "";
                        codBarrasEan += "4045113"; // Prefixo fixo
                        codBarrasEan += lblCodProduto.Text; // Código do produto
                        codBarrasEan += _produtor.Exportador.Sigla; // 3 letras código do exportador
                        codBarrasEan += _produtor.Codigo.ToString("D3"); // 3 números código do produtor
                        codBarrasEan += dtEmbalamento.SelectedDate.Value.ToString("ddMMyyyy"); ; // 8 caracteres da data de embalamento

                        lblCodBarra.Text = codBarrasEan;
                    }
                }
                else
                {
                    lblCodProduto.Text = "";
                    lblCodBarra.Text = "";

                    // A full combination with no product is reported each time one of the calling
                    // selections changes.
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

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (_produto != null)
            {
                if (dtEmbalamento.SelectedDate != null)
                {
                    // The slider margin is saved to the settings before printing, so the next
                    // window opens with it.
                    Margens.Default.CaixaEstadosUnidos = Convert.ToInt32(sldMargem.Value);
                    Margens.Default.Save();
                    // Rebuilds the product code and barcode labels from the current selections,
                    // because ImprimirLayout prints whatever those labels hold. When the current
                    // selections give no product, the rebuild clears _produto and nothing is
                    // printed.
                    MontarCodBarras();
                    if (_produto != null)
                    {
                        ImprimirLayout();
                    }
                    else
                    {
                        MessageBox.Show("Combinação inválida!", "CalmeTor");
                    }
                }
                else
                {
                    MessageBox.Show("Necessário selecionar data!", "CalmeTor");
                }
            }
            else
            {
                MessageBox.Show("Combinação inválida!", "CalmeTor");
            }
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void ImprimirLayout()
        {                        
            // The port name stored in the settings is parsed to ImpressoraPorta by enum member
            // name.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // The label is 400 by 300, with the margin taken from lblMargem minus 10 and the
                // copy count from txtQuantidade: a margin of 25 gives 15. Non-numeric text makes
                // Convert.ToInt32 throw, and the catch below shows that in a message box.
                etiqueta = new Etiqueta(400, 300, Convert.ToInt32(lblMargem.Text) - 10, Convert.ToInt32(txtQuantidade.Text));
                string metodo = Configuracoes.Default.ImpressoraMetodo;

                // Only the "PPLA" method uses the configured port; any other value prints through
                // ApiDriverDefault.
                switch (metodo)
                {
                    case "PPLA":

                        impressora = new ImpressoraPpla(etiqueta, porta, true);
                        break;

                    default:
                        //Usa o modo de impressão por API default da classe como ultimo recurso, só é possível usar em uma maquina apenas.

                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.ApiDriverDefault, true);
                        break;
                }

                // Printer setup is sent before any element, in this order: gap sensor with a 3 mm
                // gap, backfeed, vertical centring on the label height, system setting, units,
                // temperature, image and memory clearing, speed, then OR logic.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3); //mm
                //comando necessario para datamax caso nao esteja configurada a etiqueta
                impressora.Backfeed(420);
                //comando para centralizar etiqueta e setar corrimento quando necessário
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

                // The barcode carries lblCodBarra's text with a leading "B", so it prints the
                // value last built by MontarCodBarras.
                var ElementoCodBarras = new ElementoCb(57, 14, 73, Orientacao.ZeroGraus, TipoCodigoBarra.EntrelacadoDuasCincoBasico, 2, "B" + lblCodBarra.Text, CodigoBarra.Numerico);

                // Each text element takes its text from an on-screen label or text block and gets
                // its own two-digit string. The true/false argument differs between captions and
                // values.
                var ElementoCabecalho = new Texto(75, 92, 19, 304, 12, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "01", txbTextoCabecalho.Text, true);
                var ElementoVariedade = new Texto(30, 110, 15, 48, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "02", txbVariedade.Text, true);
                var ElementoEmbalagem = new Texto(30, 121, 22, 324, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "03", lblEmbalagem.Text, false);

                var ElementoSiglaCalibre = new Texto(65, 162, 32, 38, 20, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "04", lblSiglaCalibre.Text, false);

                var ElementoSacola1 = new Texto(50, 194, 15, 65, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", lblSacola1.Text, true);
                var ElementoSacola2 = new Texto(36, 209, 15, 95, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", lblSacola2.Text, false);

                var ElementoProdutor = new Texto(268, 150, 15, 55, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "07", txbProdutor.Text, true);
                var ElementoExportador = new Texto(328, 150, 15, 65, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", txbExportador.Text, true);
                var ElementoCodProdutor = new Texto(275, 167, 29, 39, 18, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", lblCodProdutor.Text, false);
                var ElementoCodExportador = new Texto(329, 167, 24, 85, 16, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblExportador.Text, true);

                var ElementoAdabAdagro = new Texto(271, 199, 15, 20, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "11", txbAdabAdagro.Text, true);
                var ElementoCodAdabAdagro = new Texto(295, 199, 15, 112, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "13", lblCodAdabAdagro.Text, false);
                var ElementoGgn = new Texto(271, 215, 15, 25, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "20", txbGgn.Text, true);
                var ElementoNumeroGgn = new Texto(297, 215, 15, 90, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "21", lblGgn.Text, false);

                var ElementoFinalCodProduto = new Texto(30, 250, 36, 108, 24, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "14", lblCodProduto.Text, false);
                var ElementoSiglaImportador = new Texto(150, 240, 56, 99, 36, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "15", lblSiglaImportador.Text, false);

                var ElementoData = new Texto(265, 252, 15, 146, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "16", lblDtEmbalamento.Text, false);

                var ElementoArea1 = new Texto(160, 164, 15, 82, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", txbArea1.Text, true);
                var ElementoArea2 = new Texto(183, 179, 15, 35, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "18", txbArea2.Text, true);
                var ElementoArea = new Texto(183, 196, 22, 44, 14, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", lblArea.Text, false);

                // Centralizando sacola nos cms
                ElementoSacola2.Alinhar(ElementoSacola1, Alinhamento.CentroV);
                // The exporter code is centred on the exporter caption the same way. Both
                // alignments run before either element is printed.
                ElementoCodExportador.Alinhar(ElementoExportador, Alinhamento.CentroV);

                // Four ruling lines are built here and drawn after all the texts.
                var linha = new Linha(256, 300, 2, 153);
                var linha2 = new Linha(143, 300, 2, 71);
                var linha3 = new Linha(257, 230, 237, 2);
                var linha4 = new Linha(391, 231, 96, 1);

                // Elements go to the printer in this order: barcode, texts, then lines. Imprimir
                // sends the job last.
                impressora.ImprimirBarras(ElementoCodBarras);

                impressora.ImprimirTexto(ElementoCabecalho);
                impressora.ImprimirTexto(ElementoVariedade);
                impressora.ImprimirTexto(ElementoEmbalagem);

                impressora.ImprimirTexto(ElementoSiglaCalibre);

                impressora.ImprimirTexto(ElementoProdutor);
                impressora.ImprimirTexto(ElementoExportador);
                impressora.ImprimirTexto(ElementoCodProdutor);
                impressora.ImprimirTexto(ElementoCodExportador);

                impressora.ImprimirTexto(ElementoAdabAdagro);
                impressora.ImprimirTexto(ElementoCodAdabAdagro);

                // The GGN caption and number are printed only when a GGN is chosen.
                if (!string.IsNullOrEmpty(lblGgn.Text))
                {
                    impressora.ImprimirTexto(ElementoGgn);
                    impressora.ImprimirTexto(ElementoNumeroGgn);
                }

                // The product code and importer sigla are always printed, whatever their text.
                impressora.ImprimirTexto(ElementoFinalCodProduto);
                impressora.ImprimirTexto(ElementoSiglaImportador);

                impressora.ImprimirTexto(ElementoData);

                impressora.ImprimirTexto(ElementoArea1);
                impressora.ImprimirTexto(ElementoArea2);
                impressora.ImprimirTexto(ElementoArea);

                // Opção padrão
                if (!string.IsNullOrEmpty(lblSacola2.Text))
                {
                    impressora.ImprimirTexto(ElementoSacola1);
                    impressora.ImprimirTexto(ElementoSacola2);
                }

                // Linhas
                impressora.ImprimirLinha(linha);
                // The remaining ruling lines follow the first, each sent as its own command.
                impressora.ImprimirLinha(linha2);
                impressora.ImprimirLinha(linha3);
                impressora.ImprimirLinha(linha4);

                // impressão
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Any exception while building or sending the label, including bad margin or
                // quantity text, is shown to the user and the print is abandoned.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }
    }
}
