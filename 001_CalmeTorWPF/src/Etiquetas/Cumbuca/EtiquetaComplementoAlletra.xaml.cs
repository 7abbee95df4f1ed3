/*
 * Prints a row of three identical labels, each showing the chosen variety in upper case and a lot
 * code, on a PPLA label printer. The variety combo fills lblVariedade, and the producer and
 * harvest date together fill the lot code in lblCodeL. These two labels, not the combos, are what
 * gets printed. The print button checks them, saves the margin to the user settings, then
 * configures the printer and sends six text elements in one job.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using System;
using System.Collections.Generic;
using CalmeTor.Impressora;
using System.Windows;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using System.Windows.Controls;
using CalmeTor.Impressora.Argox;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaComplementoAlletra.xaml
    /// </summary>
    public partial class EtiquetaComplementoAlletra : Window
    {
        /// <summary>
        /// Loaded once when the window opens and used as the producer combo's item source.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Rebuilt on each print, together with etiqueta, so no earlier job's settings carry over.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaComplementoAlletra()
        {
            InitializeComponent();

            // The three varieties are fixed here; adding one makes it selectable with no other
            // change.
            IList<string> variedades = new List<string>();

            variedades.Add("Festival Seedless");
            variedades.Add("Thompson Seedless");
            variedades.Add("Crimson Seedless");

            cbVariedade.ItemsSource = variedades;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._listProdutores = Fachada.Fachada.ObterTodosProdutores();

            cbProdutor.ItemsSource = this._listProdutores;
            // The date is set after this, so its change handler, which computes the lot code, runs
            // once the producer has been assigned.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer combo takes clicks and focus only when the settings allow a change or
            // the last login matches the support account; otherwise it shows the default producer
            // but ignores input.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("operador.suporte");
            dtColheita.SelectedDate = DateTime.Today;

            // The margin slider starts from the value saved at the last valid print.
            this.sldMargem.Value = Margens.Default.CumbucaComplementoAlletra;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Limpar sets the selection to null, which raises this handler; the check skips it,
            // and Limpar clears the variety label itself.
            if (cbVariedade.SelectedItem != null)
            {
                this.lblVariedade.Text = cbVariedade.SelectedItem.ToString().ToUpper();
            }
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The lot code depends on the producer too, so it is recomputed for the new one.
            this.dtColheita_SelectedDateChanged(sender, null);
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            Produtor produtorSelecionado = cbProdutor.SelectedItem as Produtor;

            if (dtColheita.SelectedDate.HasValue)
            {
                if (produtorSelecionado != null)
                {
                    if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                    {
                        // The lot code depends on the date, the exporter's Sigla and the
                        // producer's code. Changing the producer runs this too.
                        this.lblCodeL.Text = "L" + WPF.Utils.CodigoL.Calcula(dtColheita.SelectedDate.Value, produtorSelecionado.Exportador.Sigla, produtorSelecionado.Codigo);
                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        // Clearing the date raises this handler again; HasValue is then false, so
                        // the lot code is emptied.
                        dtColheita.SelectedDate = null;
                    }
                }
                else
                {
                    // With a date but no producer, the lot code keeps its previous text.
                    MessageBox.Show("Selecione um produtor!");
                }
            }
            else
            {
                this.lblCodeL.Text = "";
            }
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // After clearing, printing stays blocked until a date and a variety are picked again,
            // since the print check reads these labels.
            this.dtColheita.SelectedDate = null;
            this.cbVariedade.SelectedItem = null;
            this.lblCodeL.Text = "";
            this.lblVariedade.Text = "";
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The two preview labels are the data that gets printed, so both must be filled, and
            // the quantity must be a number.
            if (!string.IsNullOrEmpty(this.lblCodeL.Text) && !string.IsNullOrEmpty(this.lblVariedade.Text) && this.txtQuantidade.Value != null)
            {
                // The margin is saved only when a print is attempted with valid data, so slider
                // changes without a print are not kept.
                Margens.Default.CumbucaComplementoAlletra = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                this.ImprimirLayout();
            }
            else
            {
                MessageBox.Show("Verifique os dados!");
            }
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // One step per click; the new value is stored only at the next valid print.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void ImprimirLayout()
        {
            // The label is 400 by 50 in inch units. The margin is read from lblMargem's text and
            // the copy count from txtQuantidade, both through Convert.ToInt32.
            this.etiqueta = new Etiqueta(400, 50, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Polegadas);
            // The saved port text must match an ImpressoraPorta member name, since Enum.Parse
            // converts it by name.
            ImpressoraPorta porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {

                // Only the method "PPLA" uses the configured port; any other value still builds a
                // PPLA printer, but on LPT1.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":

                        this.impressora = new ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Polegadas);
                        break;

                    default:

                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.LPT1, false, 10, Unidade.Polegadas);
                        break;
                }

                // All sensor, gap, backfeed, centring, unit, density, speed and logic settings,
                // plus the clearing of stored images and memory, are sent before any text element.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Polegadas;
                impressora.SetarUnidade(Unidade.Polegadas);
                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);

                //variedade
                Texto variedade = new Texto(2, 45, 20, 20, 8, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "01", lblVariedade.Text, true, Dpi.Dpi203, false, false, false, false);
                // The copies sit 133 units apart (2, 135, 268 here and 15, 148, 281 for the lot
                // code), one per label across the row, and each text has its own id from "01" to
                // "06".
                Texto variedade2 = new Texto(135, 45, 20, 20, 8, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "02", lblVariedade.Text, true, Dpi.Dpi203, false, false, false, false);
                Texto variedade3 = new Texto(268, 45, 20, 20, 8, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "03", lblVariedade.Text, true, Dpi.Dpi203, false, false, false, false);
                //codigo l
                Texto code_L = new Texto(15, 18, 20, 20, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "04", lblCodeL.Text, true, Dpi.Dpi203, false, false, false, false);
                Texto code_L2 = new Texto(148, 18, 20, 20, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "05", lblCodeL.Text, true, Dpi.Dpi203, false, false, false, false);
                Texto code_L3 = new Texto(281, 18, 20, 20, 9, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, (FonteEstilo)600, "06", lblCodeL.Text, true, Dpi.Dpi203, false, false, false, false);

                impressora.ImprimirTexto(variedade);
                impressora.ImprimirTexto(variedade2);
                impressora.ImprimirTexto(variedade3);
                impressora.ImprimirTexto(code_L);
                impressora.ImprimirTexto(code_L2);
                impressora.ImprimirTexto(code_L3);
                // Imprimir is called only after all six ImprimirTexto calls, so the three labels
                // go out in one job.
                impressora.Imprimir();
            }
            catch (Exception x)
            {
                // Any failure while configuring or printing is shown as a message and the window
                // stays open; the margin saved before the attempt remains saved.
                Microsoft.Windows.Controls.MessageBox.Show(x.Message, "CalmeTor");
            }
        }

    }
}
