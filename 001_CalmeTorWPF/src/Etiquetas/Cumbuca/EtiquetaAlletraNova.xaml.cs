/*
 * Builds a two-line grape label, with an upper-cased variety name and a lot code starting with
 * "L", and prints it through ImpressoraPpla in one of two layouts. The constructor loads a fixed
 * variety list, and Window_Loaded loads producers, date and the saved margin. Changing the date or
 * the producer runs MontaCodeL, which rebuilds the lot code in lblCodeL; picking a variety fills
 * lblVariedade. btnImprimir_Click checks both labels and the quantity, saves the margin, then runs
 * the layout chosen by the radio buttons. Each layout makes a new Etiqueta and printer, configures
 * it, sends two text fields and prints.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using CalmeTor.Data.Entidades;

using CalmeTor.Impressora.Argox;

using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

using CalmeTor.WPF.Utils;
using CalmeTor.Fachada;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Lógica interna para EtiquetaAlletraNova.xaml
    /// </summary>
    public partial class EtiquetaAlletraNova : Window
    {
        /// <summary>
        /// Producers from the facade, bound to cbProdutor in Window_Loaded.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Replaced by each layout method on every print, together with etiqueta.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        public EtiquetaAlletraNova()
        {
            InitializeComponent();

            // ImprimirLayoutEsquerda compares lblVariedade with "THOMPSON SEEDLESS", which is the
            // upper-cased form of the second entry, so renaming entries changes that layout.
            IList<string> listaVariedades = new List<string>();
            listaVariedades.Add("Festival Seedless");
            listaVariedades.Add("Thompson Seedless");
            listaVariedades.Add("Crimson Seedless");

            cbVariedade.ItemsSource = listaVariedades;

            // Only hides the position and font inputs. ImprimirLayout still reads nmVariedadeX,
            // nmVariedadeY, nmCodeX, nmCodeY and nmFonte, so whatever values they hold are used
            // for the bottom layout.
            lblFonte.Visibility = lblVx.Visibility = lblVy.Visibility = lblLx.Visibility = lblLy.Visibility = nmCodeX.Visibility = nmCodeY.Visibility = nmFonte.Visibility = nmVariedadeX.Visibility = nmVariedadeY.Visibility = Visibility.Collapsed;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores();
            cbProdutor.ItemsSource = _listProdutores;
            // The producer is chosen before the date is set below. When the date change runs
            // MontaCodeL, a producer is then present; otherwise the "select a producer" box would
            // appear.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The combo takes input only when settings allow it or the last login was "tecnico".
            // Otherwise it stays fixed on the configured producer.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("tecnico");

            dtColheita.SelectedDate = DateTime.Today;

            // Restores the margin that btnImprimir_Click saved on a previous print.
            sldMargem.Value = Margens.Default.CumbucaAlletraNova;
            
            rbEsquerda.IsChecked = true;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the date also runs MontaCodeL, which empties the lot code on a null date.
            // The producer and margins stay as they are.
            dtColheita.SelectedDate = null;
            cbVariedade.SelectedItem = null;
            lblCodeL.Content = "";
            lblVariedade.Content = "";
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // One unit per click. The slider keeps the value within its own minimum and maximum.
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

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            MontaCodeL();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The lot code label is set only after a valid date and a producer are chosen. Both
            // labels start as empty strings, so ToString is safe here. The quantity must be a
            // number, since both layouts convert it before their try.
            if (!string.IsNullOrEmpty(lblCodeL.Content.ToString()) && !string.IsNullOrEmpty(lblVariedade.Content.ToString()) && txtQuantidade.Value != null)
            {
                
                // Saved before printing, so the margin persists even if the printer step later
                // fails.
                Margens.Default.CumbucaAlletraNova = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                // IsChecked is a nullable bool, hence the null check before the cast.
                if (rbBaixo.IsChecked != null && (bool)rbBaixo.IsChecked)
                {
                    ImprimirLayout();
                }

                if (rbEsquerda.IsChecked != null && (bool) rbEsquerda.IsChecked)
                {
                    ImprimirLayoutEsquerda();
                }
            }
            else
            {
                MessageBox.Show("Verifique os dados!");
            }
        }

        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection leaves lblVariedade unchanged, which is why btnLimpar_Click
            // empties that label itself.
            if (cbVariedade.SelectedItem != null)
            {
                lblVariedade.Content = cbVariedade.SelectedItem.ToString().ToUpper();
            }
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MontaCodeL();
        }

        private void MontaCodeL()
        {
            // The as cast yields null when nothing is selected, which is handled below.
            var produtor = cbProdutor.SelectedItem as Produtor;

            if (dtColheita.SelectedDate != null)
            {
                if (produtor != null)
                {
                    // When a date is rejected, clearing it fires this handler again. That second
                    // pass sees a null date and empties the lot code.
                    if (Trava.DataValida(((DateTime)dtColheita.SelectedDate).Date))
                    {
                        // Prefixes "L" to the value CodigoL.Calcula returns for the date, the
                        // producer's exporter Sigla and the producer code.
                        lblCodeL.Content = "L" +
                                           CodigoL.Calcula((DateTime) dtColheita.SelectedDate, produtor.Exportador.Sigla,
                                                           produtor.Codigo);
                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        dtColheita.SelectedDate = null;
                    }
                }
                else
                {
                    // Here the lot code label is left as it was, not cleared.
                    MessageBox.Show("Selecione um produtor!");
                }
            }
            else
                lblCodeL.Content = "";

        }

        private void btnSldVMenos_Click(object sender, RoutedEventArgs e)
        {
            sldMargemV.Value -= 1;
        }

        private void btnSldVMais_Click(object sender, RoutedEventArgs e)
        {
            sldMargemV.Value += 1;
        }

        private void ImprimirLayout()
        {
            // This and the port parse run outside the try below, so their exceptions are not shown
            // by its message box. lblMargem shows the slider value, and snapping to whole ticks
            // keeps it parseable as an integer; btnImprimir_Click refuses a non-numeric quantity.
            etiqueta = new Etiqueta(300, 520, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            // The configured port name is parsed into the enum. An unknown name throws here,
            // before the try.
            var impPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // Only "PPLA" uses the configured port. Any other method falls back to USB with
                // the same remaining arguments.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":

                        impressora = new ImpressoraPpla(
                            etiqueta,
                            impPorta,
                            false,
                            10,
                            Unidade.Milimetros);
                        break;

                    default:

                        impressora = new ImpressoraPpla(
                            etiqueta,
                            ImpressoraPorta.USB,
                            false,
                            10,
                            Unidade.Milimetros);
                        break;

                }

                // The bottom layout uses gap 2 and backfeed 220. The left layout uses 3 and 420
                // and also centers vertically on the label height.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(2);
                impressora.Backfeed(220);

                impressora.Syssetting(2, 0, 0, 0, 0);

                // The unit is set both as a property and as a printer command.
                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                // Stored images and memory are cleared before the new fields are sent.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);

                // The vertical margin slider shifts Y here. For example, nmVariedadeY 10 with
                // sldMargemV 3 gives y 13; the int cast truncates a fractional slider value.
                impressora.ImprimirTexto(
                    Convert.ToInt32(nmVariedadeX.Text),
                    (int)(Convert.ToInt32(nmVariedadeY.Text) + sldMargemV.Value),
                    0,
                    Convert.ToInt32(nmFonte.Text),
                    FonteNomes.FonteDefaultArial,
                    Orientacao.ZeroGraus,
                    FonteEstilo.Negrito,
                    0,
                    0,
                    0,

                    "01",
                    lblVariedade.Content.ToString().Trim(),
                    false);

                // Same font and style as the variety line, but with field id "02". Unlike the
                // variety text, this text is not trimmed.
                impressora.ImprimirTexto(
                    Convert.ToInt32(nmCodeX.Text), 
                    (int)(Convert.ToInt32(nmCodeY.Text) + sldMargemV.Value),
                    0,
                    Convert.ToInt32(nmFonte.Text),
                    FonteNomes.FonteDefaultArial,
                    Orientacao.ZeroGraus,
                    FonteEstilo.Negrito,
                    0,
                    0,
                    0,

                    "02",
                    lblCodeL.Content.ToString(),
                    false);

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Reports failures through Microsoft.Windows.Controls.MessageBox, not the
                // System.Windows one used elsewhere in the window.
                Microsoft.Windows.Controls.MessageBox.Show(ex.Message, "CalmeTor");
            }          

        }

        private void ImprimirLayoutEsquerda()
        {
            // The left layout uses a 380 by 260 label instead of 300 by 520.
            etiqueta = new Etiqueta(380, 260, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            var impPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":

                        impressora = new ImpressoraPpla(
                            etiqueta,
                            impPorta,
                            false,
                            10,
                            Unidade.Milimetros);
                        break;

                    default:

                        impressora = new ImpressoraPpla(
                            etiqueta,
                            ImpressoraPorta.USB,
                            false,
                            10,
                            Unidade.Milimetros);
                        break;

                }

                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                // Centering uses the height of the Etiqueta just built.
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

                // Fixed positions replace the hidden numeric inputs that the bottom layout reads.
                int varX = 0;
                int varY = 0;
                int codeX = 5;
                int codeY = 112;

                // Content holds the string set in cbVariedade_SelectionChanged, so this is a
                // string comparison. Thompson gets y 58, and every other variety gets y 70; x is
                // 19 in both cases.
                if (lblVariedade.Content.Equals("THOMPSON SEEDLESS"))
                {
                    varX = 19;
                    varY = 58;
                }
                else
                {
                    varX = 19;
                    varY = 70;
                }

                // Here the horizontal margin slider shifts X instead of Y. For example, margin 4
                // puts the variety at x 23 and the code at x 9. Font size 11 and the
                // MirroredRotate270 orientation are fixed for this layout.
                impressora.ImprimirTexto(
                    varX + Convert.ToInt32(sldMargem.Value),
                    varY,
                    0,
                    11,
                    FonteNomes.FonteDefaultArial,
                    Orientacao.MirroredRotate270,
                    FonteEstilo.Negrito,
                    0,
                    0,
                    0,

                    "01",
                    lblVariedade.Content.ToString(),
                    false);

                // The code line stays at y 112 whatever the variety is, so only the variety line
                // moves with the Thompson check.
                impressora.ImprimirTexto(
                    codeX + Convert.ToInt32(sldMargem.Value),
                    codeY,
                    0,
                    11,
                    FonteNomes.FonteDefaultArial,
                    Orientacao.MirroredRotate270,
                    FonteEstilo.Negrito,
                    0,
                    0,
                    0,

                    "02",
                    lblCodeL.Content.ToString(),
                    false);

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                Microsoft.Windows.Controls.MessageBox.Show(ex.Message, "CalmeTor");
            }                      
         
        }

    }
}
