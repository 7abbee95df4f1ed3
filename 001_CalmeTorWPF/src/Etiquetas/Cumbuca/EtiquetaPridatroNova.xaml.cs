/*
 * Builds a Pridatro tray label and sends it to a PPLA printer. The user picks the producer, GGN,
 * packaging, harvest date, margin and quantity in this window. Window_Loaded fills the producer
 * and packaging lists from Fachada. The selection handlers keep the GGN list, the GGN and lot-code
 * labels and the preview image in step with those choices. btnImprimir_Click checks the labels and
 * the selected pack, saves the margin and calls ImprimirLayout. ImprimirLayout configures the
 * printer, draws the text block as a rotated bitmap in embedded fonts, then queues a line, text
 * fields, a barcode and a logo and prints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.WPF.Properties;
using CalmeTor.WPF.Utils;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    public partial class EtiquetaPridatroNova
    {
        /// <summary>
        /// Filled once in Window_Loaded and used as the combo box sources.
        /// </summary>
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _listEmbalagens;
        /// <summary>
        /// Set only by cbEmbalagem_SelectionChanged. btnImprimir_Click validates this pack and
        /// ImprimirLayout prints its description and EAN.
        /// </summary>
        private Embalagem _embalagemSelecionada;
        /// <summary>
        /// Keeps the last non-null producer, because clearing the combo box does not reset it.
        /// ImprimirLayout reads its exporter Sigla from here.
        /// </summary>
        private Produtor _produtorSelecionado;
        /// <summary>
        /// Both are rebuilt by ImprimirLayout on every print.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaPridatroNova()
        {
            InitializeComponent();
            // The white preview image is the default until a pack is chosen.
            // cbEmbalagem_SelectionChanged then switches between it and the red one.
            image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/Pridatro White.jpg"));
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores();
            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer combo box ignores clicks and focus unless settings allow changing the
            // producer or the last login is one specific account.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable =
                Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario.exemplo");
            // The date is set after the producer, so the date handler raised here finds a producer
            // and computes the lot code.
            dtColheita.SelectedDate = DateTime.Today;
            // The slider starts at the saved CumbucaPridatro margin, and btnImprimir_Click writes
            // it back before printing.
            sldMargem.Value = Margens.Default.CumbucaPridatro;
            // Only active packs flagged for Pridatro are offered, sorted by name.
            _listEmbalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Ativo && x.EmbalagemPridatro).OrderBy(x => x.Nome).ToList();
            cbEmbalagem.ItemsSource = _listEmbalagens;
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
                _produtorSelecionado = produtor;
                // The GGN choices come only from the selected producer's own Ggns.
                cbGgn.ItemsSource = produtor.Ggns;
            }
            else
            {
                // With no producer, the GGN and lot-code labels are emptied, so btnImprimir_Click
                // refuses to print.
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
                lblCodeL.Text = "";
            }
            // The lot code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ggn = cbGgn.SelectedItem as Ggn;
            // An empty GGN label blocks printing, so clearing the GGN selection disables printing
            // until one is chosen again.
            lblGgn.Text = ggn != null ? ggn.Numero : "";
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dtColheita.SelectedDate != null)
            {
                // Dates refused by Trava are cleared. The null assignment re-enters this handler,
                // and the outer null check makes that second call empty the lot code.
                if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                {
                    var produtor = cbProdutor.SelectedItem as Produtor;
                    if (produtor != null)
                    {
                        // The lot code depends on the harvest date, the exporter's Sigla and the
                        // producer code. It is computed when the date or the producer changes.
                        lblCodeL.Text = Utils.CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                    }
                    else
                    {
                        // A valid date without a producer only warns and leaves the lot-code label
                        // as it was.
                        MessageBox.Show("Selecione um produtor!");
                    }
                }
                else
                {
                    MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    dtColheita.SelectedDate = null;
                }
            }
            else
                lblCodeL.Text = "";
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the date re-enters dtColheita_SelectedDateChanged, which empties the lot
            // code. The producer and pack selections are kept.
            dtColheita.SelectedDate = null;
            cbGgn.SelectedItem = null;
            lblCodeL.Text = "";
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Printing needs a lot code, a GGN number, a pack and a quantity. The lot code is
            // non-empty only after a valid date is chosen with a producer selected.
            if (!string.IsNullOrEmpty(lblCodeL.Text) && !string.IsNullOrEmpty(lblGgn.Text) &&
                _embalagemSelecionada != null && txtQuantidade.Value != null)
            {
                // At least 7 characters are required because the barcode uses the first 7 of
                // EanPridatro.
                if (string.IsNullOrEmpty(_embalagemSelecionada.DescricaoPridatro) || string.IsNullOrEmpty(_embalagemSelecionada.EanPridatro) || _embalagemSelecionada.EanPridatro.Length < 7)
                {
                    MessageBox.Show("Embalagem sem descrição ou EAN inválido!", "CalmeTor");
                    return;
                }
                // The margin is rounded to an integer and saved before printing starts, so the
                // next window opens with it even if the print fails.
                Margens.Default.CumbucaPridatro = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                ImprimirLayout();
            }
            else
            {
                MessageBox.Show("Verifique os dados!");
            }

        }
        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Each button moves the margin by one step. The slider's own minimum and maximum bound
            // the result.
            sldMargem.Value -= 1;

        }
        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;

        }
        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _embalagemSelecionada = cbEmbalagem.SelectedItem as Embalagem;
            if (_embalagemSelecionada != null)
            {
                lblEmbalagem.Text = _embalagemSelecionada.DescricaoPridatro;
            }
            // Only an exact match on this DescricaoPridatro shows the red image. Any other pack,
            // or no pack, shows the white one.
            if (_embalagemSelecionada != null && (_embalagemSelecionada.DescricaoPridatro == "Crimson Seedless"))
            {
                image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/Pridatro Red.jpg"));
            }
            else
            {
                image1.Source = new BitmapImage(new Uri(@"pack://application:,,,/CalmeTor;component/Images/Pridatro White.jpg"));
            }
        }
        private void ImprimirLayout()
        {
            // lblMargem is bound to the slider, which snaps to whole ticks, so its text converts
            // to an integer. The quantity comes from the integer box, whose minimum is 1, and
            // btnImprimir_Click refuses it empty or non-numeric.
            etiqueta = new Etiqueta(280, 300, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3,
                Unidade.Milimetros);
            // The port name in settings must match an ImpressoraPorta member name exactly.
            var imprPorta =
                (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    // Only the PPLA method uses the configured port. Any other method string falls
                    // back to LPT1.
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, imprPorta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.LPT1, true, 10, Unidade.Milimetros);
                        break;
                }
                // Setup runs before any element is added: gap sensing, backfeed, vertical centring
                // on the label height, units, and speed and density from settings. Stored images
                // and memory are then cleared.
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
                // The two embedded font files are copied into unmanaged memory so
                // PrivateFontCollection can load them with AddMemoryFont.
                var fontes = new PrivateFontCollection();
                var fonteBold = Properties.Resources.MYRIADPRO_BOLDCOND;
                var fonteRegular = Properties.Resources.MYRIADPRO_REGULAR;
                var fontPtrBold = Marshal.AllocCoTaskMem(fonteBold.Length);
                var fontPtrRegular = Marshal.AllocCoTaskMem(fonteRegular.Length);
                Marshal.Copy(fonteBold, 0, fontPtrBold, fonteBold.Length);
                Marshal.Copy(fonteRegular, 0, fontPtrRegular, fonteRegular.Length);
                fontes.AddMemoryFont(fontPtrBold, fonteBold.Length);
                fontes.AddMemoryFont(fontPtrRegular, fonteRegular.Length);
                var imgCompleta = new Imagem();
                // Families[1] draws the 24-point bold lines and Families[0] the 9-point origin
                // line.
                imgCompleta.CriarTexto(_embalagemSelecionada.DescricaoPridatro, new Font(fontes.Families[1], 24, System.Drawing.FontStyle.Bold), 1, 1);
                imgCompleta.X = 38;
                imgCompleta.Y = 90;
                var imgInfo1 = new Imagem();
                var imgInfo2 = new Imagem();

                imgInfo1.CriarTexto("Füllgewicht: 500g", new Font(fontes.Families[1], 24, System.Drawing.FontStyle.Bold), 1, 1);
                imgInfo2.CriarTexto("Klasse: l", new Font(fontes.Families[1], 24, System.Drawing.FontStyle.Bold), 1, 1);
                // The two fixed info lines are stacked under the pack description, so the block
                // becomes one bitmap.
                imgCompleta.AdicionaVerticalmente(imgInfo1);
                imgCompleta.AdicionaVerticalmente(imgInfo2);
                // The origin line carries the selected GGN number and lot code. It is given the
                // stacked image's current Largura so it matches that width.
                var imgInfoOrigem = new Imagem(string.Format("Ursprung: Brasilien, GGN {0}, L {1}", lblGgn.Text, lblCodeL.Text),
                                              new Font(fontes.Families[0], 9, System.Drawing.FontStyle.Regular),imgCompleta.Largura,1);
                imgCompleta.AdicionaVerticalmente(imgInfoOrigem, 8);
                // The font memory is freed only here, after the last text drawn with these fonts.
                Marshal.FreeCoTaskMem(fontPtrBold);
                Marshal.FreeCoTaskMem(fontPtrRegular);
                // The finished block is rotated 90 degrees and saved, then sent to the printer as
                // one image.
                imgCompleta.rotacionarImagem(90);
                imgCompleta.SalvarImagem();
                impressora.ImprimirImagem(imgCompleta);

                // After the image, a line, three text fields with ids 01 to 03 and a barcode are
                // queued at fixed positions. The first text field includes the selected producer's
                // exporter Sigla.
                impressora.ImprimirLinha(34, 58, 1, 180, 'A');
                impressora.ImprimirTexto(24, 60, 0, 5, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0,
                                         0, "01",
                                         string.Format("Exported by: {0}, Av. Exemplo, 100, sala B - Cidade Exemplo - BA",_produtorSelecionado.Exportador.Sigla), false);
                impressora.ImprimirTexto(17, 50, 0, 5, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0,
                                         0, "02",
                                         "Packed for: Beispiel Fruchtimport GmbH & Co. KG."
                                         , false);
                impressora.ImprimirTexto(10, 26, 0, 5, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0,
                                         0, "03",
                                         "Musterstrasse, 1 10000 Musterstadt" +
                                         "Beispiel Fruchtimport GmbH & Co. KG.", false);
                // The EAN barcode encodes only the first 7 digits of EanPridatro.
                var cb = new ElementoCb(50, 120, 68, Orientacao.ZeroGraus, TipoCodigoBarra.EAN13, 3,
                    _embalagemSelecionada.EanPridatro.Substring(0, 7), CodigoBarra.Normal);
                impressora.ImprimirBarras(cb);
                var img = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"img/GP_v90.bmp");
                // The logo is read from the img folder beside the executable and sent through Ppla
                // directly. Its X is shifted by the label margin, so a margin of 5 puts it at 25.
                Ppla.A_Get_Graphic_ColorBMP(20 + etiqueta.Margem, 30, 1, 'b', img);
                impressora.Imprimir();
               
            }
            catch (Exception ex)
            {
                // Any exception from printer setup through printing ends the job, and only its
                // message is shown.
                MessageBox.Show(ex.Message, "CalmeTor");
            }

        }
    }
}
