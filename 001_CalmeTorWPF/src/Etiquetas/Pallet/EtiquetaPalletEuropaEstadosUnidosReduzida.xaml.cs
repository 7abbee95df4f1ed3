/*
 * Window that prints pallet labels numbered from an exporter code and a pallet sequence. On load
 * it lists active exporters and preselects the configured producer's exporter. Choosing an
 * exporter sets its abbreviation labels and clears the inputs. Editing the next pallet or the
 * pallet count recomputes the first and last barcode numbers. Printing saves the margin, then
 * sends one printer job per pallet; each job's number comes from the first barcode label plus the
 * pallet's offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation;
using System.Text.RegularExpressions;

using CalmeTor.Fachada;
using CalmeTor.Data.Entidades;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.Impressora.Elementos;
using Elemento = CalmeTor.Impressora.Elementos;

using CalmeTor.WPF;

namespace CalmeTor.WPF.Etiquetas.Pallet
{
    public partial class EtiquetaPalletEuropaEstadosUnidosReduzida : Window
    {
        /// <summary>
        /// Printer and label objects are rebuilt on every loop pass in ImprimirLayout; the fields
        /// only keep the last ones.
        /// </summary>
        private ImpressoraPpla impressora;
        private Elemento.Etiqueta etiqueta;
        /// <summary>
        /// Currently chosen exporter; null means the barcode labels are not recomputed.
        /// </summary>
        private Exportador _exportador = null;
        private IList<Exportador> _exportadores = null;

        public EtiquetaPalletEuropaEstadosUnidosReduzida()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _exportadores = Fachada.Fachada.ObterTodosExportadores().Where(x => x.Ativo).ToList();
            cbExportador.ItemsSource = _exportadores;
            // Setting SelectedItem raises cbExportador_SelectionChanged, which fills the
            // abbreviation labels and calls LimparTela before the defaults below are applied.
            cbExportador.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId).Exportador;
            // The exporter can only be changed by clicking or focusing when the last login is
            // exactly "operador.admin"; everyone else keeps the preselected one.
            cbExportador.IsHitTestVisible = cbExportador.Focusable = Configuracoes.Default.LoginUltimo.Equals("operador.admin");
            
            txtNumeroPallets.Text = "1";
            txtQuantidade.Text = "1";
            sldMargem.Value = Margens.Default.PalletEuropaUSAreduzida;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbExportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Exportador exportador = cbExportador.SelectedItem as Exportador;
            if (exportador != null)
            {
                _exportador = exportador;
                lblExportadorInicial.Text = exportador.Sigla;
                lblExportadorFinal.Text = exportador.Sigla;
                LimparTela();
            }
            else
            {
                _exportador = null;
                lblExportadorInicial.Text = "";
                lblExportadorFinal.Text = "";
            }
        }
        private void txtProximoPallet_KeyUp(object sender, KeyEventArgs e)
        {
            if (_exportador != null && !String.IsNullOrEmpty(txtProximoPallet.Text) && !String.IsNullOrEmpty(txtNumeroPallets.Text))
            {
                txtProximoPallet.Text = txtProximoPallet.Text;
                // The first code is the two-digit exporter code plus the pallet padded to six
                // digits, and the last code adds count - 1. For example, code 7, next pallet 45
                // and 3 pallets give "07000045" and "07000047".
                lblCodBarraInicial.Text = (_exportador.Codigo.ToString("D2") + txtProximoPallet.Text.PadLeft(6, '0'));
                lblCodBarraFinal.Text = (_exportador.Codigo.ToString("D2") + (Convert.ToInt32(txtProximoPallet.Text) + Convert.ToInt32(txtNumeroPallets.Text) - 1).ToString("D6"));
            }
        }
        private void txtNumeroPallets_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_exportador != null && txtNumeroPallets.Value != null)
            {
                // An empty next-pallet box defaults to "1" so the integer conversion below has a
                // value.
                if (String.IsNullOrEmpty(txtProximoPallet.Text))
                    txtProximoPallet.Text = "1";

                lblCodBarraInicial.Text = (_exportador.Codigo.ToString("D2") + txtProximoPallet.Text.PadLeft(6,'0'));
                lblCodBarraFinal.Text = (_exportador.Codigo.ToString("D2") + (Convert.ToInt32(txtProximoPallet.Text) + Convert.ToInt32(txtNumeroPallets.Text) - 1).ToString("D6"));
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (txtNumeroPallets.Value == null)
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");
                return;
            }

            // The margin is saved before printing, so it is kept even if printing fails.
            Margens.Default.PalletEuropaUSAreduzida = Convert.ToInt32(sldMargem.Value);
            Margens.Default.Save();
            ImprimirLayout(Convert.ToInt32(txtNumeroPallets.Text));
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            LimparTela();
        }

        private void LimparTela()
        {
            // Clearing the barcode labels leaves nothing to print until the next pallet is typed
            // again.
            this.txtProximoPallet.Text = "";
            this.txtNumeroPallets.Text = "1";
            this.txtQuantidade.Text = "1";
            this.lblCodBarraInicial.Text = this.lblCodBarraFinal.Text = "";
        }

        private void  btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value = sldMargem.Value - 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value = sldMargem.Value + 1;
        }

        private void txtProximoPallet_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any input containing a non-digit is rejected, so typing can only add digits to the
            // pallet number.
            Regex regEx = new Regex("[^0-9]+");
            if (regEx.IsMatch(e.Text))
                e.Handled = true;
        }

        private void ImprimirLayout(int qntPallet)
        {
            // Pallets are numbered from 1, so pass i prints the number i - 1 places after the
            // first barcode.
            for (int i = 1; i <= qntPallet; i++)
            {
                var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
                try
                {
                    // The first barcode text parses as one integer that holds both the exporter
                    // code and the pallet. For example, "07000045" becomes 7000045, and D8 later
                    // restores the leading zero.
                    Int32 numero = Convert.ToInt32(this.lblCodBarraInicial.Text) + i - 1;
                    // The copy count comes from txtQuantidade, so each pallet's label repeats that
                    // many times.
                    etiqueta = new Elemento.Etiqueta(400, 500, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                    // Only "PPLA" uses the configured port; any other method falls back to USB.
                    // Both cases use the PPLA driver class.
                    switch (Configuracoes.Default.ImpressoraMetodo)
                    {
                        case "PPLA":
                            impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                            break;
                        default:
                            impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                            break;
                    }

                    impressora.SensorTipo(ImpressoraSensor.Gap, SensorLado.SensorTras);
                    impressora.TamanhoGap(3);
                    impressora.SetarMargem(0, 0);

                    // The backfeed is sent only on the pass where i equals qntPallet - 1, for
                    // example the second of three labels. With one pallet it is never sent.
                    if (i.Equals(qntPallet - 1))
                        impressora.Backfeed(420);

                    impressora.VerticalCenter(400);
                    impressora.Syssetting(2, 0, 0, 0, 0);

                    impressora.Unidade = Unidade.Milimetros;
                    impressora.SetarUnidade(Unidade.Milimetros);
                    impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;
                    impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                    impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                    impressora.DeletarTodasImagens();
                    impressora.LimparMemoria();
                    impressora.SetarLogica(Logica.Ou);

                    // Each field's position and size come from the layout text boxes. "AA" prints
                    // the eight-digit number.
                    impressora.ImprimirTexto(Convert.ToInt32(txtCodX.Text), Convert.ToInt32(txtCodY.Text), 472, Convert.ToInt32(txtCodTamanho.Text), FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AA", numero.ToString("D8"), false);
                    // "AB" prints the exporter abbreviation.
                    impressora.ImprimirTexto(Convert.ToInt32(txtExportadorX.Text), Convert.ToInt32(txtExportadorY.Text), 205, Convert.ToInt32(txtExportadorTamanho.Text), FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AB", lblExportadorInicial.Text, false);
                    
                    // The Code39 data is "B", then the abbreviation, then the eight-digit number.
                    // For example, abbreviation "EX" and number 7000045 give "BEX07000045".
                    impressora.ImprimirBarras(Orientacao.ZeroGraus,TipoCodigoBarra.Code39,Convert.ToInt32(txtcbX.Text),Convert.ToInt32(txtcbY.Text),Convert.ToInt32(txtcbLargura.Text),Convert.ToInt32(txtcbLargura.Text),Convert.ToInt32(txtcbALtura.Text),("B" + lblExportadorInicial.Text + numero.ToString("D8")), CodigoBarra.Normal);
                       
                    impressora.Imprimir();

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "CalmeTor");
                    // The first error stops the loop, so the pallets after it are not printed.
                    break;
                }
            }

        }
    }
}
