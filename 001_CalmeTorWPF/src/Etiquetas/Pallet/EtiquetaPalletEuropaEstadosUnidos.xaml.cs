/*
 * A WPF window that prints pallet labels. Each label carries a pallet number, the exporter's
 * abbreviation and a Code128 barcode. Choosing an exporter and typing the next pallet number and
 * pallet count builds a preview of the first and last barcode numbers. Printing reads the first
 * number back from that preview and adds the loop index to it for each label. The exporter with id
 * 18 gets its own layout, and the margin slider is saved to settings before anything is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalmeTor.Data.Entidades;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.WPF.Etiquetas.Pallet
{
    /// <summary>
    /// Lógica interna para EtiquetaPalletEuropaEstadosUnidos.xaml
    /// </summary>
    public partial class EtiquetaPalletEuropaEstadosUnidos
    {
        #region "Atributos"

        /// <summary>
        /// The exporter currently selected in the combo box, or null when nothing is selected. The
        /// preview handlers and the print path read it.
        /// </summary>
        private Exportador _exportador;
        /// <summary>
        /// Only the active exporters, loaded once when the window opens and used as the combo box
        /// source.
        /// </summary>
        private IList<Exportador> _exportadores;

        /// <summary>
        /// A new printer and a new label are built for every pallet in the print loops, overwriting
        /// the ones from the previous label.
        /// </summary>
        private ImpressoraPpla impressora;
        private Etiqueta etiqueta;

        #endregion

        #region "Construtor"

        public EtiquetaPalletEuropaEstadosUnidos()
        {
            InitializeComponent();
        }

        #endregion

        #region "Eventos"

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _exportadores = Fachada.Fachada.ObterTodosExportadores().Where(x => x.Ativo).ToList();
            cbExportador.ItemsSource = _exportadores;
            // Setting SelectedItem raises cbExportador_SelectionChanged, which fills the
            // abbreviation labels and clears the form before the defaults below are applied.
            cbExportador.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId).Exportador;
            // The exporter can be changed only when the last login equals this one name. For any
            // other login the combo box ignores clicks and focus, so the producer's exporter stays
            // fixed.
            cbExportador.IsHitTestVisible = cbExportador.Focusable = Configuracoes.Default.LoginUltimo.Equals("operador.exemplo");

            txtNumeroPallets.Text = @"1";
            txtQuantidade.Text = @"1";
            sldMargem.Value = Margens.Default.PalletEuropaUSA;
        }
        #endregion

        #region "Controles"

        #region Botões Menu Inferior

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region ComboBox

        private void cbExportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var exportador = cbExportador.SelectedItem as Exportador;

            // A null selection clears the exporter and its abbreviation labels but leaves the
            // other fields and the barcode preview as they were.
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
                lblExportadorInicial.Text = @"";
                lblExportadorFinal.Text = @"";
            }
        }

        #endregion

        #region TextBox

        private void txtProximoPallet_KeyUp(object sender, KeyEventArgs e)
        {
            // The preview is built only when an exporter is selected and both the next-pallet and
            // pallet-count fields hold text.
            if (_exportador != null && !String.IsNullOrEmpty(txtProximoPallet.Text) && !String.IsNullOrEmpty(txtNumeroPallets.Text))
            {
                txtProximoPallet.Text = txtProximoPallet.Text;
                // The preview number is a two-digit exporter code followed by a six-digit pallet
                // number. For example, code 5 with next pallet 42 and 3 pallets gives "05000042"
                // as the first and "05000044" as the last. PadLeft never cuts text, so an entry
                // longer than six digits makes a longer code.
                lblCodBarraInicial.Text = _exportador.Codigo.ToString("D2") + txtProximoPallet.Text.PadLeft(6, '0');
                lblCodBarraFinal.Text = _exportador.Codigo.ToString("D2") + ((Convert.ToInt32(txtProximoPallet.Text) + Convert.ToInt32(txtNumeroPallets.Text)) - 1).ToString("D6");
            }
        }

        #endregion

        #region NumericUpDown

        private void txtNumeroPallets_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_exportador != null && txtNumeroPallets.Value != null)
            {
                // An empty next-pallet field is set to 1 here, so the preview always has a
                // starting number once a count is chosen.
                if (String.IsNullOrEmpty(txtProximoPallet.Text))
                {
                    txtProximoPallet.Text = "1";
                }

                lblCodBarraInicial.Text = _exportador.Codigo.ToString("D2") + txtProximoPallet.Text.PadLeft(6, '0');
                lblCodBarraFinal.Text = _exportador.Codigo.ToString("D2") + ((Convert.ToInt32(txtProximoPallet.Text) + Convert.ToInt32(txtNumeroPallets.Text)) - 1).ToString("D6");
            }
        }
        #endregion

        #region Botões Inferiores

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Only the pallet count is checked. Empty or non-numeric text in the other fields
            // fails later, inside the print loop.
            if (txtNumeroPallets.Value == null)
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", @"CalmeTor");
                return;
            }

            // The slider margin is saved on every print, so the next time the window opens it
            // starts at the last value used.
            Margens.Default.PalletEuropaUSA = Convert.ToInt32(sldMargem.Value);
            Margens.Default.Save();

            if (_exportador != null && _exportador.ExportadorId.Equals(18))
            {
                // Exporter id 18 uses the alternate layout and returns before the default layout
                // runs.
                ImprimirLayoutElrevik(Convert.ToInt32(txtNumeroPallets.Text));
                return;
            }

            ImprimirLayout(Convert.ToInt32(txtNumeroPallets.Text));
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            LimparTela();
        }

        private void LimparTela()
        {
            txtProximoPallet.Text = "";
            // Clearing puts the count and copy quantity back to 1 and empties both barcode
            // previews.
            txtNumeroPallets.Text = @"1";
            txtQuantidade.Text = "1";
            lblCodBarraInicial.Text = lblCodBarraFinal.Text = "";
        }

        #endregion

        #region Slider

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }


        #endregion

        #region Teclado

        private void txtProximoPallet_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any typed text that contains a non-digit character is marked handled, so it never
            // reaches the next-pallet box.
            var regex = new Regex("[^0-9]+");

            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }

        #endregion

        #endregion

        #region Metodos

        private void ImprimirLayout(int qntPallet)
        {
            for (int i = 1; i <= qntPallet; i++)
            {
                //Definindo porta da impressora
                var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

                try
                {
                    // The preview text, parsed as an integer, drops its leading zeros. With
                    // "05000042", label 2 gets 5000043, and ToString("D8") later restores the
                    // printed form "05000043".
                    var pallet = Convert.ToInt32(lblCodBarraInicial.Text) + i - 1;

                    //Criando etiqueta
                    etiqueta = new Etiqueta(400, 500, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                    // Every case builds a PPLA printer. Only the "PPLA" setting uses the
                    // configured port, and any other setting falls back to USB.
                    switch (Configuracoes.Default.ImpressoraMetodo)
                    {
                        case "PPLA":
                            impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                            break;

                        default:
                            impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                            break;
                    }
                    impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                    impressora.TamanhoGap(3);
                    impressora.SetarMargem(0, 0);

                    if (i.Equals(qntPallet - 1))
                    {
                        impressora.Backfeed(420);
                    }

                    impressora.VerticalCenter(400);
                    impressora.Syssetting(2, 0, 0, 0, 0);

                    impressora.Unidade = Unidade.Milimetros;

                    impressora.SetarUnidade(Unidade.Milimetros);

                    impressora.Temperatura = Configuracoes.Default.ImpressoraDensidade;

                    impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                    impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                    // Stored images and printer memory are cleared before each label, so nothing
                    // left from the previous label's job carries over.
                    impressora.DeletarTodasImagens();
                    impressora.LimparMemoria();

                    impressora.SetarLogica(Logica.Ou);

                    impressora.ImprimirTexto(9, 65, 472, 90, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AA", pallet.ToString("D8"), false);
                    impressora.ImprimirTexto(100, 178, 205, 120, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AB", lblExportadorInicial.Text, false);
                    // The barcode content is "B", then the exporter abbreviation, then the
                    // eight-digit pallet number, so the barcode carries the same number as the
                    // text printed above it.
                    impressora.ImprimirBarras(Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 264, 582, 7, 7, 108, "B" + lblExportadorInicial.Text + pallet.ToString("D8"), CodigoBarra.Caractere);
                    impressora.Imprimir();
                }
                catch (Exception ex)
                {
                    // The first failure shows its message and stops the loop. Labels already sent
                    // before it are not undone.
                    MessageBox.Show(ex.Message, @"CalmeTor");
                    break;
                }
            }
        }

        /// <summary>
        /// This follows the same steps as ImprimirLayout, label by label.
        /// </summary>
        private void ImprimirLayoutElrevik(int qntPallet)
        {
            for (int i = 1; i <= qntPallet; i++)
            {
                //Definindo porta da impressora
                var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

                try
                {
                    var pallet = Convert.ToInt32(lblCodBarraInicial.Text) + i - 1;

                    //Criando etiqueta
                    etiqueta = new Etiqueta(400, 500, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Milimetros);

                    switch (Configuracoes.Default.ImpressoraMetodo)
                    {
                        case "PPLA":
                            impressora = new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros);
                            break;

                        default:
                            impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.USB, true, 10, Unidade.Milimetros);
                            break;
                    }

                    impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                    impressora.TamanhoGap(3);
                    impressora.SetarMargem(0, 0);

                    if (i.Equals(qntPallet - 1))
                    {
                        impressora.Backfeed(420);
                    }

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
                    // Compared with the default layout, the two text fields are shorter and sit
                    // higher. The barcode is placed higher and uses narrower bars (6 instead of
                    // 7).
                    impressora.ImprimirTexto(9, 65, 472, 80, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AA", pallet.ToString("D8"), false);
                    impressora.ImprimirTexto(100, 168, 205, 110, FonteNomes.FonteDefaultArial, Orientacao.ZeroGraus, FonteEstilo.Normal, 0, 0, 0, "AB", lblExportadorInicial.Text, false);
                    // The barcode reads lblExportadorFinal here. Selection sets both abbreviation
                    // labels to the same text, so the content matches the default layout.
                    impressora.ImprimirBarras(Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 264, 495, 6, 6, 108, "B" + lblExportadorFinal.Text + pallet.ToString("D8"), CodigoBarra.Caractere);
                    impressora.Imprimir();
                }
                catch (Exception ex)
                {
                    // As in the default layout, an error shows its message and stops the remaining
                    // pallets.
                    MessageBox.Show(ex.Message, @"CalmeTor");
                    break;
                }
            }
        }

        #endregion
    }
}
