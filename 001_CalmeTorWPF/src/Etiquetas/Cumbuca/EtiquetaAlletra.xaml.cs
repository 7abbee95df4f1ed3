/*
 * Builds and prints a label with a grape variety name and a lot code on a printer driven through
 * the PPLA classes. The constructor fills the variety list, and Window_Loaded loads producers,
 * today's date and the saved margin. Changing the variety fills lblVariedade, and changing the
 * date or producer recomputes lblCodeL. The print button checks both labels and the quantity,
 * saves the margin, then calls ImprimirLayout, which creates a new Etiqueta and printer on each
 * call, configures the printer, places the two texts and prints.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.WPF.Utils;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interação lógica para EtiquetaAlletra.xaml
    /// </summary>
    public partial class EtiquetaAlletra : Window
    {
        /// <summary>
        /// Replaced on every ImprimirLayout call, so no printer state carries over between prints.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        private IList<Produtor> _listProdutores;

        private void ImprimirLayout()
        {
            // The margin and quantity are parsed from control text before the try block, so a
            // conversion error here is not caught by the message box below.
            etiqueta = new Etiqueta(380, 260, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3,
               Unidade.Milimetros);

            // The configured port name must match an ImpressoraPorta member. An unknown name makes
            // Enum.Parse throw, and because this also runs outside the try, the message box does
            // not catch it.
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {

                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Milimetros);
                        break;
                    // Any method other than "PPLA" still uses the PPLA driver, but on USB,
                    // whatever port is configured.
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, false, 10, Unidade.Milimetros);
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
                // Stored images and memory are cleared before the speed, darkness and text
                // commands are sent for this label.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);
                var xVariedade = 0;
                var yVariedade = 0;
                var xCode = 10;
                var yCode = 102;

                // lblVariedade holds the upper-cased name, so the comparison ignores case. Only
                // the variety text moves, from (30,60) to (48,30); the lot code stays at (10,102)
                // in both branches.
                if (lblVariedade.Text.Equals("Thompson Seedless", StringComparison.OrdinalIgnoreCase))
                {
                    xVariedade = 48;
                    yVariedade = 30;
                    xCode = 10;
                    yCode = 102;

                }
                else
                {
                    xVariedade = 30;
                    yVariedade = 60;
                    xCode = 10;
                    yCode = 102;
                }

                // Both texts are printed mirrored and rotated 270 degrees with the same font, size
                // and bold style.
                impressora.ImprimirTexto(xVariedade, yVariedade, 0, 12, FonteNomes.FonteDefaultArial, Orientacao.MirroredRotate270, FonteEstilo.Negrito, 0, 0, 0, "01", lblVariedade.Text, false);
                impressora.ImprimirTexto(xCode, yCode, 0, 12, FonteNomes.FonteDefaultArial, Orientacao.MirroredRotate270, FonteEstilo.Negrito, 0, 0, 0, "02",
                    lblCodeL.Text, false);

                // Any exception from the printer setup or printing is shown as a message and not
                // rethrown, so the window stays open.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                Microsoft.Windows.Controls.MessageBox.Show(ex.Message, "CalmeTor");

            }
        }

        public EtiquetaAlletra()
        {
            InitializeComponent();

            // The fixed varieties shown in cbVariedade; selecting one copies it upper-cased into
            // lblVariedade.
            IList<string> listaVariedades = new List<string>();
            listaVariedades.Add("Festival Seedless");
            listaVariedades.Add("Thompson Seedless");
            listaVariedades.Add("Crimson Seedless");


            cbVariedade.ItemsSource = listaVariedades;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores();
            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer combo only takes clicks and focus when changing producers is allowed or
            // the last login was "tecnico"; otherwise it stays on the configured producer.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("tecnico");
            dtColheita.SelectedDate = DateTime.Today;
            sldMargem.Value = Margens.Default.CumbucaAlletra;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbVariedade.SelectedItem != null)
            {
                // A null selection, as after Limpar, leaves the label untouched, so
                // btnLimpar_Click clears the label itself.
                lblVariedade.Text = cbVariedade.SelectedItem.ToString().ToUpper();
            }

        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The lot code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null when no producer is selected. In that case a chosen date only gives a prompt,
            // and the lot code is left unchanged.
            var prod = cbProdutor.SelectedItem as Produtor;

            // Clearing the date here or from Limpar raises this handler again with no date, and
            // that call empties the lot code.
            if (dtColheita.SelectedDate != null)
            {
                if (prod != null)
                {

                    // Dates rejected by Trava.DataValida are cleared, and this handler runs again
                    // and empties the lot code.
                    if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                    {
                        // The lot code is computed when the date or the producer changes.
                        lblCodeL.Text = "L" + (CodigoL.Calcula(dtColheita.SelectedDate.Value, prod.Exportador.Sigla, prod.Codigo));

                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        dtColheita.SelectedDate = null;
                    }

                }
                else
                    MessageBox.Show("Selecione um produtor!");
            }
            else
                lblCodeL.Text = "";

        }

        /// <summary>
        /// Clearing the date raises dtColheita_SelectedDateChanged, which also empties lblCodeL.
        /// The producer stays selected.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            dtColheita.SelectedDate = null;
            cbVariedade.SelectedItem = null;
            lblCodeL.Text = "";
            lblVariedade.Text = "";
        }


        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The lot code, the variety and a numeric quantity are required, and Limpar empties
            // the first two.
            if (!string.IsNullOrEmpty(lblCodeL.Text) && !string.IsNullOrEmpty(lblVariedade.Text) && txtQuantidade.Value != null)
            {
                // The margin is saved before printing, so it persists even if printing fails.
                Margens.Default.CumbucaAlletra = Convert.ToInt32(sldMargem.Value);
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
            // The slider coerces its value to its own minimum and maximum, so repeated clicks stop
            // at those limits.
            sldMargem.Value--;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value++;
        }
    }
}
