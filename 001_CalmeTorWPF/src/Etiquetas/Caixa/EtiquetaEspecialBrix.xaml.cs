/*
 * Window that prints a fixed box label with the texts 01, 02 and 03 on a PPLA printer, with a left
 * margin the user can tune. On load, the margin slider takes its value from the saved CaixaSB
 * setting. The plus and minus buttons move the slider one step at a time. Printing first saves the
 * slider value as the new default, then ImprimirLayout builds the label from the on-screen fields
 * and printer settings and sends it. Errors inside the print routine are shown in a message box
 * and are not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using Unidade = CalmeTor.Impressora.Enumeradores.Unidade;
using Orientacao = CalmeTor.Impressora.Enumeradores.Orientacao;
using Dpi = CalmeTor.Impressora.Enumeradores.Dpi;
using Microsoft.Windows.Controls;

namespace CalmeTor.WPF.Etiquetas.Caixa
{
    /// <summary>
    /// Interaction logic for EtiquetaEspecialBrix.xaml
    /// </summary>
    public partial class EtiquetaEspecialBrix : Window
    {
        /// <summary>
        /// Both fields are replaced on every print, so each job starts from a fresh label and
        /// printer object.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;
        public EtiquetaEspecialBrix()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            sldMargem.Value = Margens.Default.CaixaSB;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The margin is saved before printing, so it persists even if the print attempt fails.
            Margens.Default.CaixaSB = Convert.ToInt32(sldMargem.Value);
            Margens.Default.Save();

            ImprimirLayout();
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // WPF's Slider keeps Value within its Minimum and Maximum, so repeated clicks stop at
            // the ends.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void ImprimirLayout()
        {
            // The port setting is parsed by enum member name and is used only by the PPLA branch
            // below.
            CalmeTor.Impressora.Enumeradores.ImpressoraPorta porta = (CalmeTor.Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(CalmeTor.Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                // The margin comes from lblMargem's text, not straight from the slider.
                // Non-numeric margin or quantity text throws here and is caught by the message box
                // handler.
                etiqueta = new Etiqueta(400, 50, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);

                // Only the exact value "PPLA" uses the configured port. Any other method still
                // builds an ImpressoraPpla, but on the network port.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, porta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, CalmeTor.Impressora.Enumeradores.ImpressoraPorta.Rede, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.Continuo, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);

                // This reads etiqueta.Altura, so the label must already be built.
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);

                impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                // Stored images and memory are cleared before the new layout is sent.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();

                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.SetarLogica(Logica.Ou);

                // The three texts differ only in x position and content. Their x values are 38,
                // 171 and 304, so they are 133 units apart.
                Texto txt01 = new Texto(38, 7, 20, 20, 50, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", "SB", true, Dpi.Dpi203, false, false, false, false);
                Texto txt02 = new Texto(171, 7, 20, 20, 50, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "02", "SB", true, Dpi.Dpi203, false, false, false, false);
                Texto txt03 = new Texto(304, 7, 20, 20, 50, Orientacao.ZeroGraus, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", "SB", true, Dpi.Dpi203, false, false, false, false);

                impressora.ImprimirTexto(txt01);
                impressora.ImprimirTexto(txt02);
                impressora.ImprimirTexto(txt03);

                // Imprimir runs after all three texts have been queued.
                impressora.Imprimir();
            }
            catch (Exception er)
            {
                Microsoft.Windows.Controls.MessageBox.Show(er.Message, "CalmeTor");
            }
        }
    }
}
