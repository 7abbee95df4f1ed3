/*
 * Prints vertical labels for 500 g packagings of one of two brands through an Argox PPLA printer
 * object, and shows a preview of the choices in the window. Window_Loaded fills the grower and
 * packaging lists. The selection and date handlers then copy the chosen values into display
 * controls (lblEmbalagem, lblCodBarras, lblGgn, lblCodeL), and those controls, not the combo
 * boxes, are what validation and the layout methods read. The print button checks those controls,
 * stores the margin setting and calls ImprimirLayoutElrevik. That method builds a fresh label and
 * printer object, sends setup commands, adds every text, line and barcode element and calls
 * Imprimir last. The brand string given to the constructor, kept in Tipo, decides the preview
 * image and colour and, when printing, the extra line and the row offset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Elementos;
using CalmeTor.WPF.Utils;
using CalmeTor.Impressora.Enumeradores;
using CalmeTor.Impressora.Argox;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaSelvitroMaximaVertical.xaml
    /// </summary>
    public partial class EtiquetaSelvitroMaximaVertical : Window
    {
        /// <summary>
        /// Printer command object for the current job. Each layout method replaces it with a new
        /// ImpressoraPpla built around the new label before any command is sent.
        /// </summary>
        private Impressora.Argox.ImpressoraPpla impressora;
        /// <summary>
        /// Label size, margin and copy count for the current job. Each layout method rebuilds it
        /// first from lblMargem and txtQuantidade, because the printer constructor and
        /// VerticalCenter both take it.
        /// </summary>
        private Impressora.Elementos.Etiqueta etiqueta;

        /// <summary>
        /// Active growers, loaded in Window_Loaded and bound to cbProdutor.
        /// </summary>
        private IList<Produtor> _listProdutores;
        /// <summary>
        /// Active 500 g packagings whose EAN is not null or empty, bound to cbEmbalagem. An EAN
        /// shorter than 12 characters still passes this filter, and cbEmbalagem_SelectionChanged
        /// blanks the barcode for such an entry.
        /// </summary>
        private IList<Embalagem> _embalagens;

        /// <summary>
        /// Holds the brand passed to the constructor. It is only ever compared against "Selvitro"
        /// and "Maxima".
        /// </summary>
        private string Tipo;

        /// <summary>
        /// Alternative print routine with smaller footer fonts and bold Arial for the weight and
        /// packaging texts. It applies no brand row offset and starts the packaging margin at 50.
        /// Otherwise it follows the same setup and element sequence as ImprimirLayoutElrevik.
        /// </summary>
        private void ImprimirLayout2()
        {
            // This layout uses the 210-point label height, where the Elrevik layout uses 200.
            etiqueta = new Impressora.Elementos.Etiqueta(320, 210, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Dots);
            // Enum.Parse runs before the try and throws for a configured port name that is not an
            // ImpressoraPorta member, so that error never reaches the message box. It runs even
            // when the default branch below ignores its result.
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                string Metodo = Configuracoes.Default.ImpressoraMetodo;

                // Only the value "PPLA" uses the configured port. Any other method name still
                // builds the PPLA printer object, but fixed to USB.
                switch (Metodo)
                {
                    case "PPLA":
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Dots);
                        break;
                    default:
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, ImpressoraPorta.USB, false, 10, Unidade.Dots);
                        break;
                }

                // Setup commands are sent before any element is added. The density comes from
                // configuration; the other values are fixed.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting();
                impressora.Unidade = Unidade.Dots;
                impressora.SetarUnidade(Unidade.Dots);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // Each element takes its position as the first two arguments, rotated with
                // MirroredRotate270, and carries its own two-character string from "01" to "19".
                Impressora.Elementos.Texto footer1 = new Impressora.Elementos.Texto(20, 20, 0, 0, 6, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", "& Co. KG, Exemplostr 10, 12345 Beispielstadt, Germany", true, Dpi.Dpi203);
                Impressora.Elementos.Texto footer2 = new Impressora.Elementos.Texto(27, 20, 0, 0, 6, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "02", "Packed for Fruta Exemplo Handels GmbH", true, Dpi.Dpi203);
                Impressora.Elementos.Linha linha = new Impressora.Elementos.Linha(39, 18, 1, 178, 'N');
                Impressora.Elementos.Texto lbl = new Impressora.Elementos.Texto(40, 6, 0, 0, 6, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil", true, Dpi.Dpi203);

                // Same first-12-character cut as the other layouts, so a shorter barcode text
                // throws here inside the try and the user only sees the message.
                Impressora.Elementos.ElementoCb c1 = new Impressora.Elementos.ElementoCb(65, 205, 60, Orientacao.MirroredRotate270, TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), CodigoBarra.Grande);

                Impressora.Elementos.Texto T1 = new Impressora.Elementos.Texto(65, 93, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "09", "L", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T2 = new Impressora.Elementos.Texto(65, 20, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblCodeL.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T3 = new Impressora.Elementos.Texto(76, 78, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "07", "GGN", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T4 = new Impressora.Elementos.Texto(76, 5, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", lblGgn.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T5 = new Impressora.Elementos.Texto(87, 40, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "05", "CAT/KLASSE", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T6 = new Impressora.Elementos.Texto(84, 29, 0, 0, 22, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", "I", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T7 = new Impressora.Elementos.Texto(99, 38, 0, 0, 22, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "04", "500g", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T8 = new Impressora.Elementos.Texto(147, 37, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "11", "Stenfrie Druer", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T9 = new Impressora.Elementos.Texto(147, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "12", "Rypäle siemenetön", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T10 = new Impressora.Elementos.Texto(159, 33, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "13", "Kärnfria druvor", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T11 = new Impressora.Elementos.Texto(159, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "14", "Kernlose Trauben", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T12 = new Impressora.Elementos.Texto(171, 34, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "15", "Pitloze druiven", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T13 = new Impressora.Elementos.Texto(171, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "16", "Seedless grapes", true, Dpi.Dpi203);

                // Elements are added in a fixed order. The brand line and the packaging text
                // follow these, and Imprimir is called last.
                impressora.ImprimirTexto(footer1);
                impressora.ImprimirTexto(footer2);
                impressora.ImprimirLinha(linha);
                impressora.ImprimirTexto(lbl);
                impressora.ImprimirBarras(c1);
                impressora.ImprimirTexto(T1);
                impressora.ImprimirTexto(T2);
                impressora.ImprimirTexto(T3);
                impressora.ImprimirTexto(T4);
                impressora.ImprimirTexto(T5);
                impressora.ImprimirTexto(T6);
                impressora.ImprimirTexto(T7);
                impressora.ImprimirTexto(T8);
                impressora.ImprimirTexto(T9);
                impressora.ImprimirTexto(T10);
                impressora.ImprimirTexto(T11);
                impressora.ImprimirTexto(T12);
                impressora.ImprimirTexto(T13);

                // Only Selvitro gets this vertical line. Any other Tipo, Maxima included, prints
                // without it, and this layout shifts no rows by brand.
                if (Tipo.Equals("Selvitro"))
                {
                    Impressora.Elementos.Linha linhaVertical = new Impressora.Elementos.Linha(202, 0, 44, 210, 'N');
                    impressora.ImprimirLinha(linhaVertical);
                }

                // The slash test reads lblEmbalagem.Text, which holds the upper-cased variety
                // name. The preview sizing in cbEmbalagem_SelectionChanged instead tests the
                // packaging name.
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    int corte = 9;
                    int margem = 50;

                    // Here the start is 50 and the cut is held in corte. Each character past the
                    // ninth takes 5 off, so 10 characters give 45 and 19 or more give 0.
                    for (int i = lblEmbalagem.Text.Length; i > corte; i--)
                    {
                        if (margem <= 4)
                            margem = 0;
                        else
                            margem = margem - 5;
                    }

                    Impressora.Elementos.Texto UNIDADES = new Impressora.Elementos.Texto(205, margem, 0, 0, 14, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "17", lblEmbalagem.Text, true, Dpi.Dpi203);
                    impressora.ImprimirTexto(UNIDADES);
                }
                else
                {
                    // The part after the first slash prints as peso, and the part before it, plus
                    // " /", prints as unidade on another row. Text after a second slash is not
                    // printed. For example "CAIXA/500G" gives peso "500G" and unidade "CAIXA /".
                    string[] quantidadeUnidade = lblEmbalagem.Text.Split(new char[] { '/' });
                    Impressora.Elementos.Texto peso = new CalmeTor.Impressora.Elementos.Texto(201, 35, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "18", quantidadeUnidade[1], false, Dpi.Dpi203);
                    Impressora.Elementos.Texto unidade = null;
                    // A first part of exactly 17 characters uses 23 as the second coordinate.
                    // Every other length uses 32.
                    if (quantidadeUnidade[0].Length == 17)
                        unidade = new CalmeTor.Impressora.Elementos.Texto(219, 23, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);
                    else
                        unidade = new CalmeTor.Impressora.Elementos.Texto(219, 32, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);

                    impressora.ImprimirTexto(peso);
                    impressora.ImprimirTexto(unidade);
                }
                // Reached only when every earlier step succeeded. An exception anywhere above
                // jumps to the catch and skips it.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Errors raised inside the try, including printer and barcode errors, are shown in
                // a message box and not rethrown.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Print routine with the 210 height that uses the narrow font for the weight and packaging
        /// texts. Its brand offset and slash rules match ImprimirLayoutElrevik; the coordinates,
        /// the vertical line length and the fixed starting margin of 57 differ.
        /// </summary>
        private void ImprimirLayout()
        {
            // Margin and quantity are converted before the try, so a non-numeric value throws out
            // of this method instead of showing the message box.
            etiqueta = new Impressora.Elementos.Etiqueta(320, 210, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Dots);
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                string Metodo = Configuracoes.Default.ImpressoraMetodo;

                switch (Metodo)
                {
                    case "PPLA":
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Dots);
                        break;
                    default:
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, ImpressoraPorta.USB, false, 10, Unidade.Dots);
                        break;
                }

                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting();
                impressora.Unidade = Unidade.Dots;
                impressora.SetarUnidade(Unidade.Dots);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // Footers and the origin text use Arial size 7 here, against size 6 in
                // ImprimirLayout2.
                Impressora.Elementos.Texto footer1 = new Impressora.Elementos.Texto(18, 20, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", "& Co. KG, Exemplostr 10, 12345 Beispielstadt, Germany", true, Dpi.Dpi203);
                Impressora.Elementos.Texto footer2 = new Impressora.Elementos.Texto(27, 23, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "02", "Packed for Fruta Exemplo Handels GmbH", true, Dpi.Dpi203);
                Impressora.Elementos.Linha linha = new Impressora.Elementos.Linha(39, 20, 1, 168, 'N');
                Impressora.Elementos.Texto lbl = new Impressora.Elementos.Texto(40, 6, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil", true, Dpi.Dpi203);

                Impressora.Elementos.ElementoCb c1 = new Impressora.Elementos.ElementoCb(65, 205, 65, Orientacao.MirroredRotate270, TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), CodigoBarra.Grande);

                Impressora.Elementos.Texto T1 = new Impressora.Elementos.Texto(65, 93, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "09", "L", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T2 = new Impressora.Elementos.Texto(65, 20, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblCodeL.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T3 = new Impressora.Elementos.Texto(76, 78, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "07", "GGN", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T4 = new Impressora.Elementos.Texto(76, 5, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", lblGgn.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T5 = new Impressora.Elementos.Texto(87, 40, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "05", "CAT/KLASSE", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T6 = new Impressora.Elementos.Texto(84, 29, 0, 0, 22, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", "I", true, Dpi.Dpi203);

                // The weight text uses the narrow font at size 26, where ImprimirLayout2 uses bold
                // Arial at 22.
                Impressora.Elementos.Texto T7 = new Impressora.Elementos.Texto(96, 38, 0, 0, 26, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "04", "500g", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T8 = new Impressora.Elementos.Texto(151, 37, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "11", "Stenfrie Druer", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T9 = new Impressora.Elementos.Texto(151, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "12", "Rypäle siemenetön", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T10 = new Impressora.Elementos.Texto(163, 33, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "13", "Kärnfria druvor", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T11 = new Impressora.Elementos.Texto(163, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "14", "Kernlose Trauben", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T12 = new Impressora.Elementos.Texto(175, 34, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "15", "Pitloze druiven", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T13 = new Impressora.Elementos.Texto(175, 105, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "16", "Seedless grapes", true, Dpi.Dpi203);

                impressora.ImprimirTexto(footer1);
                impressora.ImprimirTexto(footer2);
                impressora.ImprimirLinha(linha);
                impressora.ImprimirTexto(lbl);
                impressora.ImprimirBarras(c1);
                impressora.ImprimirTexto(T1);
                impressora.ImprimirTexto(T2);
                impressora.ImprimirTexto(T3);
                impressora.ImprimirTexto(T4);
                impressora.ImprimirTexto(T5);
                impressora.ImprimirTexto(T6);
                impressora.ImprimirTexto(T7);
                impressora.ImprimirTexto(T8);
                impressora.ImprimirTexto(T9);
                impressora.ImprimirTexto(T10);
                impressora.ImprimirTexto(T11);
                impressora.ImprimirTexto(T12);
                impressora.ImprimirTexto(T13);

                // deslocamento holds the same brand offset, 0 for Selvitro and 8 otherwise, and it is
                // subtracted from the packaging text rows.
                int deslocamento;
                // This vertical line is 210 long, against 205 in ImprimirLayoutElrevik.
                if (Tipo.Equals("Selvitro"))
                {
                    Impressora.Elementos.Linha linhaVertical = new Impressora.Elementos.Linha(198, 0, 42, 210, 'N');
                    impressora.ImprimirLinha(linhaVertical);
                    deslocamento = 0;
                }
                else
                    deslocamento = 8;

                // Same slash rule as the Elrevik layout, with the rows shifted by deslocamento.
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    int corte = 9;
                    int margem = 57;

                    // This is the same shrink as in the Elrevik layout, starting from 57. A
                    // 10-character name gets 52, and 21 or more characters give 0.
                    for (int i = lblEmbalagem.Text.Length; i > corte; i--)
                    {
                        if (margem <= 4)
                            margem = 0;
                        else
                            margem = margem - 5;
                    }

                    // The row is 203 for Selvitro and 195 for any other brand, and the column is
                    // the margin left by the loop above.
                    Impressora.Elementos.Texto UNIDADES = new Impressora.Elementos.Texto(203 - deslocamento, margem, 0, 0, 20, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "17", lblEmbalagem.Text, true, Dpi.Dpi203);
                    impressora.ImprimirTexto(UNIDADES);
                }
                else
                {
                    // Split as in ImprimirLayout2, with both rows reduced by deslocamento. For
                    // Maxima peso goes to row 192 and unidade to row 210; for Selvitro they stay
                    // at 200 and 218.
                    string[] quantidadeUnidade = lblEmbalagem.Text.Split(new char[] { '/' });
                    Impressora.Elementos.Texto peso = new CalmeTor.Impressora.Elementos.Texto(200 - deslocamento, 55, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "18", quantidadeUnidade[1], false, Dpi.Dpi203);
                    Impressora.Elementos.Texto unidade = null;
                    if (quantidadeUnidade[0].Length == 17)
                        unidade = new CalmeTor.Impressora.Elementos.Texto(218 - deslocamento, 43, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);
                    else
                        unidade = new CalmeTor.Impressora.Elementos.Texto(218 - deslocamento, 52, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);

                    impressora.ImprimirTexto(peso);
                    impressora.ImprimirTexto(unidade);
                }
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Layout used by the print button. It prints a 200-high label with the fixed multilingual
        /// texts, the 12-character barcode, lblCodeL, lblGgn and the packaging text, whose starting
        /// margin depends on the selected variety.
        /// </summary>
        private void ImprimirLayoutElrevik()
        {
            // Margin and quantity come from the display controls. lblMargem shows the slider
            // value, which snaps to whole numbers from 0 to 100, and validaDados has checked that
            // the quantity box holds a number. Both conversions happen before the try, so a
            // failure here does not end in the message box below.
            etiqueta = new Impressora.Elementos.Etiqueta(320, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, Unidade.Dots);
            // As in the other layouts, the port name is parsed outside the try and used only when
            // the method is "PPLA".
            var porta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);

            try
            {
                string Metodo = Configuracoes.Default.ImpressoraMetodo;

                switch (Metodo)
                {
                    case "PPLA":
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, Unidade.Dots);
                        break;
                    default:
                        impressora = new Impressora.Argox.ImpressoraPpla(etiqueta, ImpressoraPorta.USB, false, 10, Unidade.Dots);
                        break;
                }

                // VerticalCenter receives etiqueta.Altura, 200 here, which is why the label object
                // is built before the printer.
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting();
                impressora.Unidade = Unidade.Dots;
                impressora.SetarUnidade(Unidade.Dots);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(Logica.Ou);

                // The rows match ImprimirLayout. The second coordinate is mostly 5 smaller, and a
                // few elements move by 3 or 4 instead.
                Impressora.Elementos.Texto footer1 = new Impressora.Elementos.Texto(18, 15, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "01", "& Co. KG, Exemplostr 10, 12345 Beispielstadt, Germany", true, Dpi.Dpi203);
                Impressora.Elementos.Texto footer2 = new Impressora.Elementos.Texto(27, 18, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "02", "Packed for Fruta Exemplo Handels GmbH", true, Dpi.Dpi203);
                Impressora.Elementos.Linha linha = new Impressora.Elementos.Linha(39, 15, 1, 168, 'N');
                Impressora.Elementos.Texto lbl = new Impressora.Elementos.Texto(40, 1, 0, 0, 7, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil", true, Dpi.Dpi203);

                // Only the first 12 characters of the barcode text are encoded. validaDados
                // refuses a shorter value; one that got here would throw inside the try, so the
                // user sees the message and Imprimir is not reached.
                Impressora.Elementos.ElementoCb c1 = new Impressora.Elementos.ElementoCb(65, 200, 65, Orientacao.MirroredRotate270, TipoCodigoBarra.EAN128, 2, lblCodBarras.Content.ToString().Substring(0, 12), CodigoBarra.Grande);

                Impressora.Elementos.Texto T1 = new Impressora.Elementos.Texto(65, 88, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "09", "L", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T2 = new Impressora.Elementos.Texto(65, 15, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "10", lblCodeL.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T3 = new Impressora.Elementos.Texto(76, 73, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "07", "GGN", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T4 = new Impressora.Elementos.Texto(76, 1, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", lblGgn.Text, true, Dpi.Dpi203);

                Impressora.Elementos.Texto T5 = new Impressora.Elementos.Texto(87, 35, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "05", "CAT/KLASSE", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T6 = new Impressora.Elementos.Texto(84, 24, 0, 0, 22, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "06", "I", true, Dpi.Dpi203);

                // T7 and the packaging texts use the narrow font. All other texts use Arial.
                Impressora.Elementos.Texto T7 = new Impressora.Elementos.Texto(96, 33, 0, 0, 26, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "04", "500g", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T8 = new Impressora.Elementos.Texto(151, 34, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "11", "Stenfrie Druer", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T9 = new Impressora.Elementos.Texto(151, 100, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "12", "Rypäle siemenetön", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T10 = new Impressora.Elementos.Texto(163, 28, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "13", "Kärnfria druvor", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T11 = new Impressora.Elementos.Texto(163, 100, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "14", "Kernlose Trauben", true, Dpi.Dpi203);

                Impressora.Elementos.Texto T12 = new Impressora.Elementos.Texto(175, 29, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "15", "Pitloze druiven", true, Dpi.Dpi203);
                Impressora.Elementos.Texto T13 = new Impressora.Elementos.Texto(175, 100, 0, 0, 8, Orientacao.MirroredRotate270, FonteNomes.FonteDefaultArial, FonteEstilo.Normal, "16", "Seedless grapes", true, Dpi.Dpi203);

                impressora.ImprimirTexto(footer1);
                impressora.ImprimirTexto(footer2);
                impressora.ImprimirLinha(linha);
                impressora.ImprimirTexto(lbl);
                impressora.ImprimirBarras(c1);
                impressora.ImprimirTexto(T1);
                impressora.ImprimirTexto(T2);
                impressora.ImprimirTexto(T3);
                impressora.ImprimirTexto(T4);
                impressora.ImprimirTexto(T5);
                impressora.ImprimirTexto(T6);
                impressora.ImprimirTexto(T7);
                impressora.ImprimirTexto(T8);
                impressora.ImprimirTexto(T9);
                impressora.ImprimirTexto(T10);
                impressora.ImprimirTexto(T11);
                impressora.ImprimirTexto(T12);
                impressora.ImprimirTexto(T13);

                // deslocamento holds the brand offset. It is 0 for Selvitro and 8 otherwise,
                // and it is subtracted from the row of every packaging text below.
                int deslocamento;
                // Only Selvitro gets the extra vertical line element, and only Selvitro keeps
                // the packaging text rows unshifted.
                if (Tipo.Equals("Selvitro"))
                {
                    Impressora.Elementos.Linha linhaVertical = new Impressora.Elementos.Linha(198, 0, 42, 205, 'N');
                    impressora.ImprimirLinha(linhaVertical);
                    deslocamento = 0;
                }
                else
                    deslocamento = 8;

                // Without a slash, one size-20 text whose starting column shrinks with its length.
                // With a slash, two size-11 texts built by splitting.
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    int corte = 9;
                    // The start is 46 when the selected packaging's variety is HAPPYVeggie, EasyIn
                    // or Baby, and 57 otherwise, including when no Embalagem is selected. For a
                    // 12-character name the loop takes 5 off three times, so 46 becomes 31 and 57
                    // becomes 42.
                    int margem = cbEmbalagem.SelectedItem is Embalagem ? (new List<int> { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby }).Contains((cbEmbalagem.SelectedItem as Embalagem).Variedade.VariedadeId) ? 46 : 57 : 57;

                    // Each character beyond corte takes 5 off. Once the value is 4 or less it
                    // drops to 0, so it never goes negative. From 46, 18 characters give 1 and 19
                    // or more give 0.
                    for (int i = lblEmbalagem.Text.Length; i > corte; i--)
                    {
                        if (margem <= 4)
                            margem = 0;
                        else
                            margem = margem - 5;
                    }

                    // Because of deslocamento, Maxima prints this text at row 195 and Selvitro at
                    // 203.
                    Impressora.Elementos.Texto UNIDADES = new Impressora.Elementos.Texto(203 - deslocamento, margem, 0, 0, 20, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "17", lblEmbalagem.Text, true, Dpi.Dpi203);
                    impressora.ImprimirTexto(UNIDADES);
                }
                else
                {
                    // peso is placed at column 50, on row 192 for Maxima and row 200 for Selvitro.
                    string[] quantidadeUnidade = lblEmbalagem.Text.Split(new char[] { '/' });
                    Impressora.Elementos.Texto peso = new CalmeTor.Impressora.Elementos.Texto(200 - deslocamento, 50, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "18", quantidadeUnidade[1], false, Dpi.Dpi203);
                    Impressora.Elementos.Texto unidade = null;
                    // A first part of exactly 17 characters starts at 38 and every other length at
                    // 47. Both are 5 less than in ImprimirLayout.
                    if (quantidadeUnidade[0].Length == 17)
                        unidade = new CalmeTor.Impressora.Elementos.Texto(218 - deslocamento, 38, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);
                    else
                        unidade = new CalmeTor.Impressora.Elementos.Texto(218 - deslocamento, 47, 0, 0, 11, Orientacao.MirroredRotate270, FonteNomes.NARROW_12CPI_10x10, FonteEstilo.Normal, "19", quantidadeUnidade[0] + " /", true, Dpi.Dpi203);

                    impressora.ImprimirTexto(peso);
                    impressora.ImprimirTexto(unidade);
                }
                // By the time this runs, btnImprimir_Click has already saved the margin.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Failures inside the try end here, and nothing is printed once one occurs before
                // Imprimir.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// t selects the brand. "Selvitro" and "Maxima" each set the title suffix, the preview
        /// image and the preview colour of the package text. t must not be null, because it is
        /// compared here and again when printing.
        /// </summary>
        public EtiquetaSelvitroMaximaVertical(string t)
        {
            // The brand string is stored before the window content is created. Both the branches
            // below and the printing code compare it.
            Tipo = t;
            InitializeComponent();

            // The comparisons are exact and case-sensitive. A value that matches neither brand,
            // such as "maxima", leaves the title, image and text colour as InitializeComponent set
            // them.
            if (Tipo.Equals("Selvitro"))
            {
                Title += "Selvitro Gold";
                // The preview image is loaded as a resource from the application assembly through
                // a pack URI.
                image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical.png"));
                // Selvitro draws the preview package text in white over its image, and Maxima
                // draws it in black.
                Brush b = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                lblEmbalagem.Foreground = b;
            }
            if (Tipo.Equals("Maxima"))
            {
                Title += "Maxima";
                image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));
                Brush b = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                lblEmbalagem.Foreground = b;
            }
        }

        /// <summary>
        /// Fills both lists from Fachada, then restores the configured grower, today's date and the
        /// saved margin, in that order.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            // Packaging filter: weight 500, active, and an EAN that is not null or empty, sorted
            // by variety name for the drop-down.
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;
            // When this selection takes, cbProdutor_SelectionChanged loads the grower's GGN list.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The grower box accepts neither mouse nor keyboard unless the PodeMudarProdutor
            // setting is on or the last login equals one fixed account name.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable = (Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario.exemplo"));
            cbEmbalagem.ItemsSource = _embalagens;
            // This comes after the grower is set. It fires dtColheita_SelectedDateChanged,
            // which builds the lot code only when a grower with an exporter is selected.
            dtColheita.SelectedDate = DateTime.Today;

            // Restores the margin stored by the last successful validation in btnImprimir_Click.
            sldMargem.Value = Margens.Default.CumbucaCopacana;
        }

        /// <summary>
        /// Clears packaging, GGN and date. Each change runs its handler, which blanks the matching
        /// display control, so validaDados refuses to print until a packaging and a date are chosen
        /// again. Grower, quantity and margin are kept.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Moves the margin one step in either direction; the slider's own range limits the
            // value.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window without saving anything.
            this.Close();
        }

        /// <summary>
        /// Changing the grower swaps the GGN list and rebuilds the lot code for the current
        /// harvest date.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Produtor prod = cbProdutor.SelectedItem as Produtor;

            if (prod != null)
            {
                cbGgn.ItemsSource = prod.Ggns;
            }
            else
            {
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // The date handler is called directly with a null argument, which it does not read. It
            // rebuilds the lot code from the new grower's exporter and code, and with no grower it
            // leaves the code empty.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection blanks both the packaging text and the barcode, which
            // validaDados then refuses.
            Embalagem em = cbEmbalagem.SelectedItem as Embalagem;
            if (em != null)
            {
                // The size set here is replaced in both branches below, so the preview ends at 20
                // without a slash in the packaging name and at 10 with one, each with its own
                // position.
                lblEmbalagem.FontSize = (em.Nome.IndexOf('/') < 0) ? 20 : 14;
                if (em.Nome.IndexOf('/') < 0)
                {
                    lblEmbalagem.FontSize = 20;
                    lblEmbalagem.Margin = new Thickness(325, 110, 0, 0);
                }
                else
                {
                    lblEmbalagem.FontSize = 10;
                    lblEmbalagem.Margin = new Thickness(322, 118, 0, 0);
                }
                // The preview shows the variety name, not the packaging name. This is the text the
                // layouts print and split on '/'.
                lblEmbalagem.Text = em.Variedade.Nome.ToUpper();
                // Printing takes the first 12 characters of this text, so only codes at least that
                // long are shown. A shorter one empties it, and validaDados refuses it.
                if (em.Ean != null && em.Ean.Length >= 12)
                {
                    lblCodBarras.Content = em.Ean;
                }
                else
                {
                    lblCodBarras.Content = "";
                }
            }
            else
            {
                lblEmbalagem.Text = "";
                lblCodBarras.Content = "";
            }
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The GGN number shown here is printed as it is. validaDados does not check it, so
            // printing goes ahead when it is empty.
            Ggn g = cbGgn.SelectedItem as Ggn;
            if (g != null)
            {
                lblGgn.Text = g.Numero;
            }
            else
            {
                lblGgn.Text = "";
            }
        }

        /// <summary>
        /// Rebuilds lblCodeL from the controls alone, never from its arguments. It runs when the
        /// date picker changes and when cbProdutor_SelectionChanged calls it.
        /// </summary>
        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            Produtor prod = cbProdutor.SelectedItem as Produtor;

            // The code is cleared first, so every path that does not compute one leaves it empty,
            // and validaDados then asks for a date.
            lblCodeL.Text = "";

            // A grower without an exporter gets no code, even with a valid date.
            if (prod != null && prod.Exportador != null)
            {
                if (dtColheita.SelectedDate != null)
                {
                    // Trava.DataValida decides whether the date is accepted, and it receives only
                    // the date part.
                    if (Trava.DataValida(((DateTime)dtColheita.SelectedDate).Date))
                    {
                        // The code is built from the selected date, the exporter's Sigla and the
                        // grower's Codigo.
                        lblCodeL.Text = CodigoL.Calcula(((DateTime)dtColheita.SelectedDate), prod.Exportador.Sigla, prod.Codigo);
                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        // Clearing the date raises this handler again. With no date it only clears
                        // lblCodeL, so it does not loop.
                        dtColheita.SelectedDate = null;
                    }
                }
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved or printed unless validation passes.
            if (validaDados())
            {
                // The margin is saved before printing, so it is kept even if printing then fails.
                // Convert.ToInt32 rounds the slider's double value to the nearest integer.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                // Printing always uses the Elrevik layout, whichever brand the window was opened
                // for. Tipo still decides the vertical line and the offset inside that layout.
                ImprimirLayoutElrevik();
            }
        }

        /// <summary>
        /// Checks the display controls that the handlers fill, not the combo boxes, so it sees the
        /// same values that printing reads.
        /// </summary>
        private bool validaDados()
        {
            //valida campos de entrada
            bool bRetorno = true;
            string mensagem = null;

            // All checks always run. When several fail, the date message is the one shown,
            // because it is assigned last.
            if (txtQuantidade.Value == null)
            {
                mensagem = "Informe a quantidade";
                bRetorno = false;
            }
            // Convert.ToString turns null content into an empty string, so a missing barcode fails
            // this length check instead of throwing. The 12 matches the Substring taken when
            // printing.
            if (Convert.ToString(lblCodBarras.Content).Length < 12)
            {
                mensagem = "Selecione uma embalagem com código de barras";
                bRetorno = false;
            }
            // The packaging text is empty only when no packaging is selected, since a selection
            // copies its variety name here.
            if (lblEmbalagem.Text.Equals(""))
            {
                mensagem = "Selecione uma embalagem";
                bRetorno = false;
            }
            if (lblCodeL.Text.Equals(""))
            {
                mensagem = "Selecione uma data";
                bRetorno = false;
            }
            // A single message box appears however many checks failed, and the method then returns
            // false.
            if (!bRetorno)
            {
                MessageBox.Show(mensagem, "Campos inválidos");
            }

            return bRetorno;
        }
    }
}
