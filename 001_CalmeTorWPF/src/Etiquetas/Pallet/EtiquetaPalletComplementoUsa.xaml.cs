/*
 * A WPF window for building and printing a pallet complement label through an Argox PPLA printer.
 * Window_Loaded fills the combo boxes from the Fachada lists and restores the saved margin. Each
 * SelectionChanged handler copies one formatted value into a preview TextBlock. btnImprimir_Click
 * saves the margin, then picks one of two layout methods by exporter. Both layouts read the
 * preview texts, not the combo selections, so what is printed is what the TextBlocks show at click
 * time.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CalmeTor.WPF.Etiquetas.Pallet
{
    /// <summary>
    /// Interaction logic for EtiquetaPalletComplementoUsa.xaml
    /// </summary>
    public partial class EtiquetaPalletComplementoUsa : Window
    {
        /// <summary>
        /// Filtered copies of the Fachada data, used as ItemsSource for the combo boxes. The lists
        /// are built only once, in Window_Loaded.
        /// </summary>
        private IList<Importador> _listImportadores;
        private IList<Variedade> _listVariedades;
        private IList<Produtor> _listProdutores;
        private IList<String> _listSacolas;
        private IList<Calibre> _listCalibres;

        /// <summary>
        /// The printer and label are rebuilt on every print by whichever layout method runs, so no
        /// settings carry over from one print to the next.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaPalletComplementoUsa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the inactive-free lists into the combos, preselects the configured producer and
        /// restores the last saved margin.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active importers are listed, sorted by Nome.
            _listImportadores = Fachada.Fachada.ObterTodosImportadores().Where(x => x.Ativo).OrderBy(x => x.Nome).ToList();
            cbImportador.ItemsSource = _listImportadores;

            // Bags without a DescricaoEtiquetaUsa are dropped. The remaining descriptions are
            // sorted and de-duplicated, so the combo holds plain strings, not Sacola objects.
            // cbSacola_SelectionChanged relies on that.
            _listSacolas = Fachada.Fachada.ObterTodasSacolas().Where(x => x.Ativo && !String.IsNullOrEmpty(x.DescricaoEtiquetaUsa)).OrderBy(x => x.DescricaoEtiquetaUsa).Select(x => x.DescricaoEtiquetaUsa).Distinct().ToList();
            cbSacola.ItemsSource = _listSacolas;

            // Only active calibres that have a SiglaUsa appear, although the preview shows
            // NumeroPallet.
            _listCalibres = Fachada.Fachada.ObterTodosCalibres().Where(x => x.Ativo && !String.IsNullOrEmpty(x.SiglaUsa)).ToList();
            cbCalibre.ItemsSource = _listCalibres;

            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            cbProdutor.ItemsSource = _listProdutores;
            // Setting SelectedItem here raises cbProdutor_SelectionChanged, which fills
            // lblExportador before the user touches anything.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // When neither the PodeMudarProdutor setting nor a last login of "suporte" applies,
            // the combo can be neither clicked nor focused. The preselected producer is then
            // fixed.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("suporte");

            // Varieties come from active USA packagings ordered by packaging name. No Distinct is
            // applied, so a variety used by several such packagings is listed once per packaging.
            _listVariedades = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Ativo && x.Usa).OrderBy(x => x.Nome).Select(x => x.Variedade).ToList();
            cbVariedade.ItemsSource = _listVariedades;

            // The slider starts at the margin saved by the last print. btnImprimir_Click writes it
            // back.
            sldMargem.Value = Margens.Default.PalletComplementoUSA;
        }

        /// <summary>
        /// Shows the importer's Sigla, or clears the preview when the selection is cleared, for
        /// example by btnLimpar_Click.
        /// </summary>
        private void cbImportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Importador importador = cbImportador.SelectedItem as Importador;
            if (importador != null)
            {
                lblImportador.Text = importador.Sigla;
            }
            else
            {
                lblImportador.Text = "";
            }
        }

        /// <summary>
        /// The preview gets the calibre's NumeroPallet, not the SiglaUsa that the list was filtered
        /// on.
        /// </summary>
        private void cbCalibre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Calibre calibre = cbCalibre.SelectedItem as Calibre;
            if (calibre != null)
            {
                lblCalibre.Text = calibre.NumeroPallet;
            }
            else
            {
                lblCalibre.Text = "";
            }
        }

        /// <summary>
        /// The items are strings, so SelectedValue is the description itself. A description such as
        /// "ENGL" becomes "SLIDE RITE ENGL", which is the exact text the layout switch matches to
        /// give the bag line a fixed position.
        /// </summary>
        private void cbSacola_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            String sacola = cbSacola.SelectedValue as String;
            if (sacola != null)
            {
                if (!String.IsNullOrEmpty(sacola))
                {
                    lblSacola.Text = "SLIDE RITE " + sacola;
                }
                else
                {
                    lblSacola.Text = "";
                }
            }
            else
            {
                lblSacola.Text = "";
            }
        }

        /// <summary>
        /// The caixa items are ComboBoxItems whose Tag holds the count. A Tag of 60 shows "60
        /// BOXES".
        /// </summary>
        private void cbCaixa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbCaixa.SelectedValue != null)
            {
                lblCaixa.Text = (cbCaixa.SelectedItem as ComboBoxItem).Tag.ToString() + " BOXES";
            }
            else
            {
                lblCaixa.Text = "";
            }
        }

        /// <summary>
        /// The preview shows the producer's exporter Sigla, not the producer itself.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Produtor produtor = cbProdutor.SelectedItem as Produtor;
            if (produtor != null)
            {
                lblExportador.Text = produtor.Exportador.Sigla;
            }
            else
            {
                lblExportador.Text = "";
            }
        }

        /// <summary>
        /// Clears every selection except the producer. The resulting SelectionChanged events empty
        /// the matching previews, so the previews need no separate reset.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            cbImportador.SelectedIndex = -1;
            cbVariedade.SelectedIndex = -1;
            cbCalibre.SelectedIndex = -1;
            cbSacola.SelectedIndex = -1;
            cbCaixa.SelectedIndex = -1;
        }

        /// <summary>
        /// Fills the variety preview with Variedade.Nome, or an empty string when nothing is
        /// selected.
        /// </summary>
        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Variedade variedade = cbVariedade.SelectedItem as Variedade;
            if(variedade != null)
            {
                lblVariedade.Text = variedade.Nome;
            }
            else
            {
                lblVariedade.Text = "";
            }
        }

        /// <summary>
        /// The producer is read before the margin is saved. The exporter check below therefore uses
        /// the current combo selection.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            Produtor produtor = cbProdutor.SelectedItem as Produtor;
            // The slider value is rounded to an int and saved before printing. A print that later
            // fails still keeps the new margin.
            Margens.Default.PalletComplementoUSA = Convert.ToInt32(sldMargem.Value);
            Margens.Default.Save();

            // Exporter id 18 gets its own layout, and every other exporter, or no producer at all,
            // uses ImprimirLayout.
            if (produtor != null && produtor.Exportador.ExportadorId.Equals(18))
            {
                ImprimirLayoutElrevik();
            }
            else
            {
                ImprimirLayout();
            }
        }
        
        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// These buttons step the slider by one unit. The layouts read the margin from lblMargem's
        /// text, not from the slider.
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
        /// Sends the default pallet label. It sets up the printer, clears its images and memory,
        /// builds every text, box and line from the preview TextBlocks, applies position offsets
        /// and calls Imprimir last. Any exception inside the try is shown in a message box instead
        /// of propagating.
        /// </summary>
        private void ImprimirLayout()
        {

            // The port is parsed before the try block. A configured value that is not an
            // ImpressoraPorta name therefore throws out of the click handler instead of reaching
            // the message box.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // The margin and the quantity come from window text. Non-numeric text makes
                // Convert.ToInt32 throw, and the catch below reports that as a message.
                etiqueta = new Etiqueta(400, 600, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, Unidade.Milimetros);

                // Only "PPLA" uses the configured port. Any other method value still builds an
                // ImpressoraPpla, but always on USB.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.ReflexivoNaoTransmitivo);

                impressora.TamanhoGap(3);

                impressora.Backfeed(420);

                impressora.VerticalCenter(etiqueta.Altura);

                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);

                // The density setting is assigned to the Temperatura property here and sent again
                // through SetarTemperatura after memory is cleared.
                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                // The clearing calls come before speed, temperature and logic are set, and before
                // any element is added.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);
                // Each local Texto shares its name with a window control. `this.` reads the
                // control's Text, and the bare name refers to the new Texto. The boolean and the
                // "01".."10" ids differ per element and must stay paired with their text.
                Texto txbExportador = new Texto(354, 130, 25, 115, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", this.txbExportador.Text, true, Dpi.Dpi300);
                Texto lblExportador = new Texto(284, 70, 62, 106, 40, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "02", this.lblExportador.Text, false, Dpi.Dpi300);
                Texto txbProduceOfBrazil = new Texto(251, 160, 23, 147, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", this.txbProduceOfBrazil.Text, true, Dpi.Dpi300);
                Texto txbProduitDuBresil = new Texto(226, 160, 23, 147, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "04", this.txbProduitDuBresil.Text, true, Dpi.Dpi300);
                Texto lblCaixa = new Texto(148, 115, 46, 170, 30, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", this.lblCaixa.Text, false, Dpi.Dpi300);
                Texto txbBags = new Texto(87, 120, 25, 58, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", this.txbBags.Text, true, Dpi.Dpi300);
                Texto lblSacola = new Texto(36, 17, 23, 266, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "07", this.lblSacola.Text, false, Dpi.Dpi300);
                Texto lblImportador = new Texto(270, 340, 62, 108, 55, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", this.lblImportador.Text, false, Dpi.Dpi300);
                Texto lblVariedade = new Texto(183, 359, 25, 196, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", this.lblVariedade.Text, false, Dpi.Dpi300);
                Texto lblCalibre = new Texto(52, 350, 78, 111, 50, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "10", this.lblCalibre.Text, false, Dpi.Dpi300);
                Impressora.Elementos.Caixa caixaQualidade = new Impressora.Elementos.Caixa(388, 600, 385, 620, 2, 2);
                Impressora.Elementos.Caixa caixaCaixa = new Impressora.Elementos.Caixa(145, 540, 107, 181, 2, 2);
                Linha linhaHorizontal1 = new Linha(210, 296, 2, 315, 'N');
                Linha linhaVertical = new Linha(391, 297, 383, 4, 'N');
                Linha linhaHorizontal2 = new Linha(381, 562, 140, 217, 'N');

                // These offsets are added to the Y given in the constructor.
                // ImprimirLayoutElrevik applies the same offsets, so the two layouts move
                // together only if both are edited.
                txbExportador.Y += 46;
                lblExportador.Y += 62;
                txbProduceOfBrazil.Y += 23;
                txbProduitDuBresil.Y += 23;
                lblCaixa.Y += 75;
                txbBags.Y += 25;
                // The match is against the full preview text set by cbSacola_SelectionChanged.
                // These three bag descriptions get absolute Y values, and any other description
                // falls to the default.
                switch (this.lblSacola.Text)
                {
                    case "SLIDE RITE ENGL":
                        lblSacola.Y = 203;
                        break;
                    case "SLIDE RITE ENGL/FRAN":
                        lblSacola.Y = 231;
                        break;
                    case "SLIDE RITE ENGL/FRAN/EAN":
                        lblSacola.Y = 250;
                        break;
                    default:
                        // In the default case, a bag description not listed above, or an empty
                        // one, shifts Y by the element's own Largura instead of getting a fixed
                        // position.
                        lblSacola.Y += lblSacola.Largura;
                        break;
                }

                // The importer and variety texts are shifted by their own Largura, and the calibre
                // text by a constant.
                lblImportador.Y += lblImportador.Largura;
                lblVariedade.Y += lblVariedade.Largura;
                lblCalibre.Y += 78;

                // The elements are sent in this order, texts first, then boxes and lines. Imprimir
                // follows the last one.
                impressora.ImprimirTexto(txbExportador);
                impressora.ImprimirTexto(lblExportador);
                impressora.ImprimirTexto(txbProduceOfBrazil);
                impressora.ImprimirTexto(txbProduitDuBresil);
                impressora.ImprimirTexto(lblCaixa);
                impressora.ImprimirTexto(txbBags);
                impressora.ImprimirTexto(lblSacola);
                impressora.ImprimirTexto(lblImportador);
                impressora.ImprimirTexto(lblVariedade);
                impressora.ImprimirTexto(lblCalibre);
                impressora.ImprimirCaixa(caixaQualidade);
                impressora.ImprimirCaixa(caixaCaixa);
                impressora.ImprimirLinha(linhaHorizontal1);
                impressora.ImprimirLinha(linhaVertical);
                impressora.ImprimirLinha(linhaHorizontal2);
                impressora.Imprimir();
            }
            catch (Exception e0)
            {
                // Any failure while building or sending the label is shown by its message only,
                // and the window stays open.
                MessageBox.Show(e0.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Same sequence as ImprimirLayout, used when the selected producer's exporter has
        /// ExportadorId 18. It differs only in numbers: the second Etiqueta argument is 550 instead
        /// of 600, and the importer, variety and calibre texts, both boxes and the two horizontal
        /// lines use smaller coordinates or sizes.
        /// </summary>
        private void ImprimirLayoutElrevik()
        {
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // 550 here against 600 in ImprimirLayout. The margin and quantity parsing is
                // otherwise the same and is covered by the same catch.
                etiqueta = new Etiqueta(400, 550, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, Unidade.Milimetros);

                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.ReflexivoNaoTransmitivo);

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
                Texto txbExportador = new Texto(354, 130, 25, 115, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", this.txbExportador.Text, true, Dpi.Dpi300);
                Texto lblExportador = new Texto(284, 70, 62, 106, 40, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "02", this.lblExportador.Text, false, Dpi.Dpi300);
                Texto txbProduceOfBrazil = new Texto(251, 160, 23, 147, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", this.txbProduceOfBrazil.Text, true, Dpi.Dpi300);
                Texto txbProduitDuBresil = new Texto(226, 160, 23, 147, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "04", this.txbProduitDuBresil.Text, true, Dpi.Dpi300);
                Texto lblCaixa = new Texto(148, 115, 46, 170, 30, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "05", this.lblCaixa.Text, false, Dpi.Dpi300);
                Texto txbBags = new Texto(87, 120, 25, 58, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", this.txbBags.Text, true, Dpi.Dpi300);
                Texto lblSacola = new Texto(36, 17, 23, 266, 14, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "07", this.lblSacola.Text, false, Dpi.Dpi300);
                // The second argument is 40 lower than in ImprimirLayout for the importer and 30
                // lower for the variety and calibre texts.
                Texto lblImportador = new Texto(270, 300, 62, 108, 55, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", this.lblImportador.Text, false, Dpi.Dpi300);
                Texto lblVariedade = new Texto(183, 329, 25, 196, 16, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "09", this.lblVariedade.Text, false, Dpi.Dpi300);
                Texto lblCalibre = new Texto(52, 320, 78, 111, 50, Orientacao.HorarioDegrees90, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "10", this.lblCalibre.Text, false, Dpi.Dpi300);
                // The quality box and the box around the count are shorter than in the default
                // layout, and linhaHorizontal1 and linhaHorizontal2 are shorter as well.
                // linhaVertical is unchanged.
                Impressora.Elementos.Caixa caixaQualidade = new Impressora.Elementos.Caixa(390, 540, 385, 530, 2, 2);
                Impressora.Elementos.Caixa caixaCaixa = new Impressora.Elementos.Caixa(145, 510, 107, 181, 2, 2);
                Linha linhaHorizontal1 = new Linha(209, 294, 2, 283, 'N');
                Linha linhaVertical = new Linha(391, 297, 383, 4, 'N');
                Linha linhaHorizontal2 = new Linha(381, 520, 140, 200, 'N');

                txbExportador.Y += 46;
                lblExportador.Y += 62;
                txbProduceOfBrazil.Y += 23;
                txbProduitDuBresil.Y += 23;
                lblCaixa.Y += 75;
                txbBags.Y += 25;
                // The same three bag texts get the same fixed Y values as in ImprimirLayout, so
                // bag placement does not depend on which layout runs.
                switch (this.lblSacola.Text)
                {
                    case "SLIDE RITE ENGL":
                        lblSacola.Y = 203;
                        break;
                    case "SLIDE RITE ENGL/FRAN":
                        lblSacola.Y = 231;
                        break;
                    case "SLIDE RITE ENGL/FRAN/EAN":
                        lblSacola.Y = 250;
                        break;
                    default:
                        lblSacola.Y += lblSacola.Largura;
                        break;
                }

                lblImportador.Y += lblImportador.Largura;
                lblVariedade.Y += lblVariedade.Largura;
                lblCalibre.Y += 78;

                impressora.ImprimirTexto(txbExportador);
                impressora.ImprimirTexto(lblExportador);
                impressora.ImprimirTexto(txbProduceOfBrazil);
                impressora.ImprimirTexto(txbProduitDuBresil);
                impressora.ImprimirTexto(lblCaixa);
                impressora.ImprimirTexto(txbBags);
                impressora.ImprimirTexto(lblSacola);
                impressora.ImprimirTexto(lblImportador);
                impressora.ImprimirTexto(lblVariedade);
                impressora.ImprimirTexto(lblCalibre);
                impressora.ImprimirCaixa(caixaQualidade);
                impressora.ImprimirCaixa(caixaCaixa);
                impressora.ImprimirLinha(linhaHorizontal1);
                impressora.ImprimirLinha(linhaVertical);
                impressora.ImprimirLinha(linhaHorizontal2);
                // As in the default layout, Imprimir is the last printer call and runs only if no
                // element call threw.
                impressora.Imprimir();
            }
            catch (Exception e0)
            {
                // Errors are reported the same way as in ImprimirLayout.
                MessageBox.Show(e0.Message, "CalmeTor");
            }
        }
    }
}
