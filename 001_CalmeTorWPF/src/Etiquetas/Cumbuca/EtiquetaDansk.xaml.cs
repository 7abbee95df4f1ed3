/*
 * Shows a window that prints a label carrying a lot code and an upper-cased variety name. Loading
 * fills the producer and variety lists, preselects the configured producer and today's harvest
 * date, and restores the saved margin. A change of producer or date recomputes the lot code
 * through CodigoL.Calcula, but only for dates Trava.DataValida accepts. Printing stores the slider
 * margin in Margens. ImprimirLayout then builds a new Etiqueta and ImpressoraPpla into the
 * etiqueta and impressora fields, configures the printer from Configuracoes and sends the two
 * texts shown on screen.
 */
using Microsoft.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Impressora.Argox;
using CalmeTor.WPF.Utils;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using MessageBox = System.Windows.MessageBox;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interação lógica para EtiquetaDansk.xaml
    /// </summary>
    public partial class EtiquetaDansk : Window
    {
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        private IList<Produtor> _listProdutores;
        private IList<Variedade> _listVariedade;

        public EtiquetaDansk()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only varieties whose VariedadeId is 5, 8 or 18 are offered in cbVariedade; the
            // filter below drops any other id.
            int[] variedadesValidas = { 5, 8, 18 };

            _listProdutores = Fachada.Fachada.ObterTodosProdutores();

            _listVariedade = Fachada.Fachada.ObterTodasVariedades()
                                       .Where(x => variedadesValidas.Contains(x.VariedadeId))
                                       .ToList();

            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);

            // With both IsHitTestVisible and Focusable false, mouse and keyboard are blocked. The
            // configured producer then stays fixed unless PodeMudarProdutor is set or the last
            // login is exactly "suporte".
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("suporte");

            cbVariedade.ItemsSource = _listVariedade;

            dtColheita.SelectedDate = DateTime.Today;

            sldMargem.Value = Margens.Default.CumbucaDansk;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The lot code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        /// <summary>
        /// Also called directly from cbProdutor_SelectionChanged with a null event argument, which
        /// is never read. Without a producer it only shows a message. With one, a null date empties
        /// lblCodeL and an accepted date fills it. A rejected date is cleared, which raises this
        /// handler again and takes the null path.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            if (produtor != null)
            {
                if (dtColheita.SelectedDate != null)
                {
                    if (Trava.DataValida(dtColheita.SelectedDate.Value))
                        lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        dtColheita.SelectedDate = null;
                    }
                }
                else
                    lblCodeL.Text = "";
            }
            else
                MessageBox.Show("Selecione um produtor!");
        }

        /// <summary>
        /// Only the lot code, the date and the variety text are reset; the producer and variety
        /// selections stay as they were.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            lblCodeL.Text = "";
            dtColheita.SelectedDate = null;
            txtVariedade.Text = "";
        }


        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Only the date is checked here. The margin is saved before printing starts, so it is
            // kept even when ImprimirLayout then fails.
            if (dtColheita.SelectedDate != null)
            {
                Margens.Default.CumbucaDansk = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                ImprimirLayout();
            }
            else
                MessageBox.Show("Selecione uma data!");
        }

        /// <summary>
        /// Every step runs inside one try. A non-numeric margin or quantity, a port name in
        /// Configuracoes.Default.ImpressoraPorta that matches no ImpressoraPorta value, or a
        /// printer error ends the job with the exception message in a box.
        /// </summary>
        private void ImprimirLayout()
        {
            try
            {
                etiqueta = new Etiqueta(380, 150, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                ImpressoraPorta impressoraPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

                // Only the "PPLA" method uses the configured port; any other value builds the same
                // printer type on ImpressoraPorta.Nenhuma.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, impressoraPorta, false, 10, Unidade.Milimetros);
                        break;

                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.Nenhuma, false, 10, Unidade.Milimetros);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.Continuo);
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

                #region CONSTROI ETIQUETA

                // The lot code and the variety name are read from the screen at print time, with
                // element ids 01 and 02, so what is shown is what gets printed.
                var tCode = new Texto(57, 90, 20, 20, 10, Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "01", lblCodeL.Text);
                var varietyH = new Texto(30, 52, 20, 20, 12, Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "02", txtVariedade.Text);
                
                impressora.ImprimirTexto(tCode);
                impressora.ImprimirTexto(varietyH);

                #endregion

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value--;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value++;
        }

        private void cbVariedade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var variedade = cbVariedade.SelectedItem as Variedade;

            // The name is shown upper-cased, the same form that ImprimirLayout later prints.
            txtVariedade.Text = variedade.Nome.ToUpper();
        }
    }
}
