/*
 * Shows a window that prints a mango complement label, repeating a GGN line and an L-prefixed lot
 * code in three columns. Loading lists the producers, puts the configured one into the _produtor
 * field and loads its GGNs into cbGgn. Picking another producer swaps that GGN list and recomputes
 * the lot code. The GGN and date handlers keep lblGgn and lblCodeL in step with the selections,
 * and printing reads those two labels rather than the selections. Printing stores the slider
 * margin in Margens, then ImprimirLayout configures a new ImpressoraPpla from Configuracoes and
 * sends six text elements.
 */
using Microsoft.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Impressora.Argox;
using CalmeTor.WPF.Utils;
using CalmeTor.Data.Entidades;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Fachada;
using MessageBox = System.Windows.MessageBox;

namespace CalmeTor.WPF.Etiquetas.Manga
{
    /// <summary>
    /// Interação lógica para EtiquetaComplementoManga.xaml
    /// </summary>
    public partial class EtiquetaComplementoManga : Window
    {
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Holds the producer whose GGNs fill cbGgn. It is set on load and replaced on every
        /// producer selection.
        /// </summary>
        private Produtor _produtor;

        public EtiquetaComplementoManga()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores();
            cbProdutor.ItemsSource = _listProdutores;

            _produtor = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            cbProdutor.SelectedItem = _produtor;

            cbGgn.ItemsSource = _produtor.Ggns;

            // Both flags false stop mouse and keyboard input, which keeps the configured producer
            // unless PodeMudarProdutor is set or the last login is exactly "suporte".
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("suporte");

            dtColheita.SelectedDate = DateTime.Today;

            sldMargem.Value = Margens.Default.MangaComplemento;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, as when another producer's GGN list replaces this one, empties
            // lblGgn.
            if (cbGgn.SelectedItem != null)
                lblGgn.Text = string.Format("GGN {0}", (cbGgn.SelectedItem as Ggn).Numero);
            else
                lblGgn.Text = "";
        }

        /// <summary>
        /// Called directly from cbProdutor_SelectionChanged with a null event argument, which is
        /// unused. The date is checked first. A null date empties lblCodeL even when no producer is
        /// selected, while a set date with no producer only shows a message.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            if (dtColheita.SelectedDate != null)
            {
                if (produtor != null)
                {
                    // Date drops any time part before Trava.DataValida judges the day. An accepted
                    // date gets a leading "L" ahead of the CodigoL result, so a result X shows and
                    // prints as LX.
                    if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                        lblCodeL.Text = "L" + CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        // Clearing the date raises this handler again with null, and that pass
                        // empties lblCodeL.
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
        /// Both labels are emptied explicitly as well as through the cleared date and GGN
        /// selection. The check in btnImprimir_Click then fails until a new date and GGN are
        /// chosen.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            dtColheita.SelectedDate = null;
            cbGgn.SelectedItem = null;
            lblCodeL.Text = "";
            lblGgn.Text = "";
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Printing needs both a lot code and a GGN on screen, which means a valid date with a
            // producer and a chosen GGN, and a quantity.
            if (!string.IsNullOrEmpty(lblCodeL.Text) && !string.IsNullOrEmpty(lblGgn.Text) && txtQuantidade.Value != null)
            {
                // The margin is saved before ImprimirLayout runs, so it persists even if printing
                // then fails.
                Margens.Default.MangaComplemento = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                ImprimirLayout();
            }
            else
                MessageBox.Show("Verifique os dados!");
        }

        private void ImprimirLayout()
        {
            etiqueta = new Etiqueta(400, 50, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

            try
            {
                // Enum.Parse needs the configured port text to match an ImpressoraPorta name;
                // otherwise it throws and the catch below shows the message.
                ImpressoraPorta impressoraPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

                // Any method other than "PPLA" still builds an ImpressoraPpla, but on
                // ImpressoraPorta.Nenhuma instead of the configured port.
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
                // This label also calls TamanhoGap(3), which the Cumbuca Dansk window does not
                // call; the other setup calls are the same in both windows.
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

                #region CONSTROI ETIQUETA

                // Each label holds three identical columns of upright text, with the GGN at y
                // 45 and the lot code at y 18. The columns start at x 15 and are spaced 133 apart,
                // giving 15, 148 and 281. Ids 01 to 06 keep every element distinct.
                var textoGgn1 = new Impressora.Elementos.Texto(15, 45, 20, 20, 8, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "01", lblGgn.Text);
                var textoGgn2 = new Impressora.Elementos.Texto(148, 45, 20, 20, 8, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "02", lblGgn.Text);
                var textoGgn3 = new Impressora.Elementos.Texto(281, 45, 20, 20, 8, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "03", lblGgn.Text);
                var textoCodigoL1 = new Impressora.Elementos.Texto(15, 18, 20, 20, 9, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "04", lblCodeL.Text);
                var textoCodigoL2 = new Impressora.Elementos.Texto(148, 18, 20, 20, 9, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "05", lblCodeL.Text);
                var textoCodigoL3 = new Impressora.Elementos.Texto(281, 18, 20, 20, 9, Impressora.Enumeradores.Orientacao.ZeroGraus, FonteNomes.SansSerifBold, FonteEstilo.Negrito, "06", lblCodeL.Text);

                // The GGN texts are sent first, then the lot codes, and Imprimir follows only once
                // all six are added.
                impressora.ImprimirTexto(textoGgn1);
                impressora.ImprimirTexto(textoGgn2);
                impressora.ImprimirTexto(textoGgn3);
                impressora.ImprimirTexto(textoCodigoL1);
                impressora.ImprimirTexto(textoCodigoL2);
                impressora.ImprimirTexto(textoCodigoL3);

                #endregion

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Any failure in port parsing, printer setup or printing ends here, with its
                // message shown.
                Microsoft.Windows.Controls.MessageBox.Show(ex.Message, "CalmeTor");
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

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection keeps the previous GGN list in cbGgn and leaves _produtor null
            // until another producer is chosen.
            _produtor = cbProdutor.SelectedItem as Produtor;
            if (_produtor != null)
                cbGgn.ItemsSource = _produtor.Ggns;

            // The lot code carries the producer, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }
    }
}
