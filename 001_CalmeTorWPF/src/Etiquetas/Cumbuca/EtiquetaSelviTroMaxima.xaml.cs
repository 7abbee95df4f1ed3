/*
 * Lets the user pick a producer, a GGN, a date and an active 500 g package, then prints a label
 * through ImpressoraPpla in one of two layouts. Window_Loaded fills the combo boxes from Fachada
 * and restores the margin and logo position from settings. Each selection handler writes derived
 * text into labels (lblGgn, lblCodeL, lblEmbalagem, lblEmbalagemMista, lblPesoEmbalagem,
 * lblCodBarras), and the print methods read those labels rather than the selected objects.
 * btnImprimir_Click runs only after ChecarDados passes; it saves the margin and orientation, then
 * calls ImprimirLayoutSuperior or ImprimirLayoutInferior. Both layouts build a fresh Etiqueta and
 * printer, configure it, then add a stacked text image, a bar code, twelve text fields and a box
 * before calling Imprimir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.WPF.Utils;
using Microsoft.Windows.Controls;
using ComboBox=System.Windows.Controls.ComboBox;
using Label=System.Windows.Controls.Label;
using TextBox=System.Windows.Controls.TextBox;
using MessageBox=System.Windows.MessageBox;
using ImpressoraPorta=CalmeTor.Impressora.Enumeradores.ImpressoraPorta;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaSelviTroMaxima.xaml
    /// </summary>
    public partial class EtiquetaSelviTroMaxima : Window
    {
        /// <summary>
        /// Replaced by a new instance on every print call and shared by both layout methods.
        /// Nothing keeps it between prints, so each print configures the printer from scratch.
        /// </summary>
        private ImpressoraPpla impressora;
        /// <summary>
        /// Rebuilt from the margin and quantity at the start of each layout method and passed to
        /// the printer constructor. VerticalCenter later reads its Altura.
        /// </summary>
        private Etiqueta etiqueta;
        /// <summary>
        /// Active producers, loaded once in Window_Loaded and bound as cbProdutor's item source.
        /// </summary>
        IList<Produtor> _listProdutores;
        /// <summary>
        /// Filtered package list from Window_Loaded, sorted by variety name so cbEmbalagem lists
        /// the packages in that order.
        /// </summary>
        IList<Embalagem> _embalagens;
        
        /// <summary>
        /// Prints the layout for the logo at the bottom (radBaixo), with every element in
        /// MirroredRotate270, the orientation stored for "Baixo". lblCodBarras must hold at least
        /// 12 characters, as ChecarDados requires: the bar code element takes the first 12.
        /// </summary>
        private void ImprimirLayoutInferior()
        {
            // This runs before the try, so a margin or quantity text that is not an integer throws
            // out of this method and never reaches the message box. lblMargem follows the slider,
            // which snaps to whole values from 0 to 50, and ChecarDados refuses an empty or
            // non-numeric quantity.
            etiqueta = new Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        
            // Enum.Parse throws ArgumentException when the stored port name matches no
            // ImpressoraPorta member. Because this line sits outside the try, that exception
            // leaves the method instead of reaching the message box. The parsed port is used only
            // in the "PPLA" case.
            ImpressoraPorta imPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            
            try
            {
                // Only "PPLA" sends to the configured port. "PPLZ" and any other value build the
                // same printer on ImpressoraPorta.TXT. Every branch builds ImpressoraPpla, and the
                // third argument is true in this layout and false in the top one; that is the only
                // difference between the two constructions.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, imPorta, true, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    case "PPLZ":
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.TXT, true, 10,
                                                        CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.TXT, true, 10,
                                                        CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                        
                }

                // The sensor, gap, backfeed and system values are the same literals in both
                // layouts. Only speed and density come from Configuracoes. All of these calls run
                // on the new printer before any element is added.
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.ReflexivoNaoTransmitivo, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                // The unit is set both through the property and through SetarUnidade, and both use
                // Milimetros. That is the same unit given to Etiqueta and to the constructor, so
                // coordinates below are read in one unit throughout.
                impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                // Images and memory are cleared here, before SalvarImagem further down stores the
                // new image. Keep these calls ahead of the image work.
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);

                // IMAGEM 1 
                var variedades = new Imagem();
                // cbEmbalagem_SelectionChanged splits variety names on a slash. For "A/B",
                // lblEmbalagemMista holds "A" and lblEmbalagem holds "B", so the bold heading
                // shows "A" first and "B" stacked under it. A name with no slash leaves
                // lblEmbalagemMista empty, and then only lblEmbalagem is drawn.
                if (string.IsNullOrEmpty(lblEmbalagemMista.Text))
                {
                    variedades.CriarTexto(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1);
                }
                else
                {
                    variedades.CriarTexto(lblEmbalagemMista.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold ), 1, 1);
                    variedades.AdicionaVerticalmente(new Imagem(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1), 0);
                }
                // Y is assigned before the six regular lines are appended, and each
                // AdicionaVerticalmente call stacks one more line onto the image. The top layout
                // uses 110 instead of 5.
                variedades.Y = 5;

                // Six lines are added in fixed order from the txb text boxes, each at 14 pt
                // regular, after the one or two 16 pt bold heading lines.
                variedades.AdicionaVerticalmente(new Imagem(txbKernloseTrauben.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbPitloseDruiven.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbRaisinsSanPepins.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbKarnfriaDruvon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbRypaleSlementon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbStenfrieVindruer.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                // The image is rotated 180 degrees only in this layout; the top layout draws it
                // unrotated.
                variedades.rotacionarImagem(180);
                // Largura is half the bitmap width, truncated by the int cast. For example, a
                // 401-pixel-wide bitmap gives 401/200.0*100 = 200.5, which is stored as 200.
                variedades.Largura = (int)(variedades.Bitmap.Width/200.0*100);
                // This anchors the right edge at 290. With Largura 200, X is 90. A bitmap wider
                // than 580 pixels gives a Largura above 290 and therefore a negative X.
                variedades.X = 290 - variedades.Largura;
                // Comes after every change to variedades (text, rotation, X, Y, Largura). The same
                // object is handed to ImprimirImagem near the end.
                variedades.SalvarImagem();

                // ELEMENTO BARRAS
                var eleitemBar = new CalmeTor.Impressora.Elementos.ElementoCb(298, -50, 68, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN13, 3, lblCodBarras.Text.Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal);
                    
                // ELEMENTO DE CATEGORIAS
                var eleCategorias = new CalmeTor.Impressora.Elementos.Texto(66, 92, 14, 74, 9, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                               "08", txbCatKlasse.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // Each Texto gets a distinct two-digit string, from "08" to "19" in creation
                // order, and the top layout uses the same string for the same field. Every element
                // here uses MirroredRotate270, the orientation that Window_Loaded maps to
                // radBaixo.
                var eleNetWeight = new CalmeTor.Impressora.Elementos.Texto(70, 79, 14, 70, 9, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                               "09", txbNetNetto.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // Compared with ImprimirLayoutSuperior, each Texto here keeps the same third to
                // fifth numbers and changes only the first two. The one exception is
                // eleitemPrOfBr, whose third number is 12 here and 11 there. Moving a field means
                // changing both layouts separately.
                var I = new CalmeTor.Impressora.Elementos.Texto(53, 98, 15, 5, 16, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "10", txbI.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // The text comes from cbEmbalagem_SelectionChanged, for example "500g". This
                // element passes false where most Texto elements pass true; so do eleCodeL and
                // eleGgn, the other two fields filled from computed labels.
                var pesoEmbalagem = new CalmeTor.Impressora.Elementos.Texto(20, 81, 15, 29, 15, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "11", lblPesoEmbalagem.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemPrOfBr = new CalmeTor.Impressora.Elementos.Texto(53, 67, 12, 86, 8, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "12", txbProductOfBrazil.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemOrLoBrazil = new CalmeTor.Impressora.Elementos.Texto(15, 55, 12, 126, 8, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "13", txbOprindelseslandBrazil.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemUrsBrasil = new CalmeTor.Impressora.Elementos.Texto(18, 44, 12, 119, 8, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "14", txbUrsprungslandBrasilien.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemL = new CalmeTor.Impressora.Elementos.Texto(130, 29, 15, 8, 10, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "15", txbL.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // lblCodeL is empty when there is no producer, no exporter or no valid date.
                // ChecarDados requires a date and a GGN but does not check the exporter, so an
                // empty L code can still reach the printer.
                var eleCodeL = new CalmeTor.Impressora.Elementos.Texto(28, 29, 14, 88, 11, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "16", lblCodeL.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // lblGgn holds "GGN: " plus the number. ChecarDados requires a GGN selection, so
                // the bare "GGN:" form is never printed from btnImprimir_Click.
                var eleGgn = new CalmeTor.Impressora.Elementos.Texto(13, 14, 15, 124, 10, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "17", lblGgn.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // The two footer lines are the only Texto elements that pass true in the first of
                // the four trailing flags, and the only ones with the 9 and 6 size pair.
                var eleitemrodaPe1 = new CalmeTor.Impressora.Elementos.Texto(45, 8, 9, 212, 6, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                              "18", txbRodaPe1.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, true, false, false, false);

                var eleitemrodaPe2 = new CalmeTor.Impressora.Elementos.Texto(73, 0, 9, 149, 6, CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                              "19", txbRodaPe2.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, true, false, false, false);

                // All of the box's arguments are literals. Only its first two numbers differ from
                // the top layout: 127 and 42 here, 174 and 41 there.
                var eleItemRecBranco = new CalmeTor.Impressora.Elementos.Caixa(127, 42, 107, 15, 1, 1, false, 'N');

                // IMPRIMIR ELEMENTOS
                impressora.ImprimirBarras(eleitemBar);
                // The EAN-13 bar code printed just before this takes
                // lblCodBarras.Text.Substring(0, 12), the 12 data digits of the standard's 13. A
                // 13th character in the label, such as a check digit, is not passed to the
                // element. A label shorter than 12 characters would make Substring throw, but
                // ChecarDados blocks that case.
                impressora.ImprimirTexto(eleCategorias);
                impressora.ImprimirTexto(eleNetWeight);
                impressora.ImprimirTexto(I);
                impressora.ImprimirTexto(pesoEmbalagem);
                impressora.ImprimirTexto(eleitemPrOfBr);
                impressora.ImprimirTexto(eleitemOrLoBrazil);
                impressora.ImprimirTexto(eleitemUrsBrasil);
                impressora.ImprimirTexto(eleitemL);
                impressora.ImprimirTexto(eleCodeL);
                impressora.ImprimirTexto(eleGgn);
                impressora.ImprimirTexto(eleitemrodaPe1);
                impressora.ImprimirTexto(eleitemrodaPe2);
                impressora.ImprimirCaixa(eleItemRecBranco);
                // The image is printed last, after the bar code, every text and the box.
                impressora.ImprimirImagem(variedades);
                // Called once, after all elements; the quantity reaches the printer only through
                // the Etiqueta given at construction.
                impressora.Imprimir();
            }
            catch(Exception erro)
            {
                // A failure anywhere from the printer construction to Imprimir ends here, so the
                // remaining elements are not sent.
                MessageBox.Show(erro.Message, "CalmeTor");
            }

        }

        /// <summary>
        /// Prints the layout for the logo at the top (radCima), with every element in
        /// HorarioDegrees90, the orientation stored for "Cima". The same 12-character rule applies
        /// to lblCodBarras.
        /// </summary>
        private void ImprimirLayoutSuperior()
        {
            // Outside the try, as in the bottom layout. A non-integer margin or quantity throws
            // out of this method; ChecarDados refuses such a quantity first.
            etiqueta = new Etiqueta(300, 200, Convert.ToInt32(lblMargem.Text), Convert.ToInt32(txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        
            // As in the bottom layout, an unknown port name makes Enum.Parse throw outside the
            // try.
            ImpressoraPorta imPorta = (ImpressoraPorta)Enum.Parse(typeof(ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            
            try
            {
                // The port is chosen as in the bottom layout, but with false as the third
                // constructor argument.
                switch (Configuracoes.Default.ImpressoraMetodo)
                {
                    case "PPLA":
                        impressora = new ImpressoraPpla(etiqueta, imPorta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    case "PPLZ":
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.TXT, false, 10,
                                                        CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    default:
                        impressora = new ImpressoraPpla(etiqueta, ImpressoraPorta.TXT, false, 10,
                                                        CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;

                }

                // This setup repeats ImprimirLayoutInferior's literally, so a change to one
                // sequence is not picked up by the other.
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.ReflexivoNaoTransmitivo, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);

                impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade(Configuracoes.Default.ImpressoraVelocidade);
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);

                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);

                // IMAGEM 1 
                var variedades = new Imagem();
                // The heading follows the same slash-split rule as the bottom layout: the first
                // part of a mixed name comes first, then lblEmbalagem.
                if (string.IsNullOrEmpty(lblEmbalagemMista.Text))
                {
                    variedades.CriarTexto(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1);
                }
                else
                {
                    variedades.CriarTexto(lblEmbalagemMista.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold ), 1, 1);
                    variedades.AdicionaVerticalmente(new Imagem(lblEmbalagem.Text, new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Bold), 1, 1), 0);
                }
                // Y is 110 here, against 5 in the bottom layout.
                variedades.Y = 110;

                variedades.AdicionaVerticalmente(new Imagem(txbKernloseTrauben.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbPitloseDruiven.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbRaisinsSanPepins.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbKarnfriaDruvon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbRypaleSlementon.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                variedades.AdicionaVerticalmente(new Imagem(txbStenfrieVindruer.Text, new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Regular), 1, 1), 0);
                // There is no rotation and no Largura assignment here, so the image keeps whatever
                // width Imagem gives it and only its left edge is fixed at 18.
                variedades.X = 18;
                variedades.SalvarImagem();

                // ELEMENTO BARRAS
                var eleitemBar = new CalmeTor.Impressora.Elementos.ElementoCb(15, 22, 68, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN13, 3, lblCodBarras.Text.Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal);
                    
                // ELEMENTO DE CATEGORIAS
                var eleCategorias = new CalmeTor.Impressora.Elementos.Texto(175, 108, 14, 74, 9, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                               "08", txbCatKlasse.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // Every element here uses HorarioDegrees90, the orientation btnImprimir_Click
                // stores when radCima is checked.
                var eleNetWeight = new CalmeTor.Impressora.Elementos.Texto(175, 95, 14, 70, 9, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                               "09", txbNetNetto.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var I = new CalmeTor.Impressora.Elementos.Texto(250, 105, 15, 5, 16, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "10", txbI.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var pesoEmbalagem = new CalmeTor.Impressora.Elementos.Texto(250, 89, 15, 29, 15, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "11", lblPesoEmbalagem.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                // Third number 11 here, 12 in the bottom layout; every other Texto keeps the same
                // third to fifth numbers in both.
                var eleitemPrOfBr = new CalmeTor.Impressora.Elementos.Texto(175, 79, 11, 86, 8, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                               CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                               "12", txbProductOfBrazil.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemOrLoBrazil = new CalmeTor.Impressora.Elementos.Texto(175, 69, 12, 126, 8, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "13", txbOprindelseslandBrazil.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemUrsBrasil = new CalmeTor.Impressora.Elementos.Texto(175, 58, 12, 119, 8, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "14", txbUrsprungslandBrasilien.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemL = new CalmeTor.Impressora.Elementos.Texto(180, 41, 15, 8, 10, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "15", txbL.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleCodeL = new CalmeTor.Impressora.Elementos.Texto(190, 40, 14, 88, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "16", lblCodeL.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleGgn = new CalmeTor.Impressora.Elementos.Texto(175, 25, 15, 124, 10, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito,
                                                              "17", lblGgn.Text, false, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, false, false, false, false);

                var eleitemrodaPe1 = new CalmeTor.Impressora.Elementos.Texto(55, 9, 9, 212, 6, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                              "18", txbRodaPe1.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, true, false, false, false);

                var eleitemrodaPe2 = new CalmeTor.Impressora.Elementos.Texto(83, 0, 9, 149, 6, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90,
                                                              CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal,
                                                              "19", txbRodaPe2.Text, true, CalmeTor.Impressora.Enumeradores.Dpi.Dpi203, true, false, false, false);

                // Same box as the bottom layout, placed at 174, 41.
                var eleItemRecBranco = new CalmeTor.Impressora.Elementos.Caixa(174, 41, 107, 15, 1, 1, false, 'N');

                // IMPRIMIR ELEMENTOS
                impressora.ImprimirBarras(eleitemBar);
                // The print order matches the bottom layout: bar code, twelve texts, box, image,
                // then Imprimir.
                impressora.ImprimirTexto(eleCategorias);
                impressora.ImprimirTexto(eleNetWeight);
                impressora.ImprimirTexto(I);
                impressora.ImprimirTexto(pesoEmbalagem);
                impressora.ImprimirTexto(eleitemPrOfBr);
                impressora.ImprimirTexto(eleitemOrLoBrazil);
                impressora.ImprimirTexto(eleitemUrsBrasil);
                impressora.ImprimirTexto(eleitemL);
                impressora.ImprimirTexto(eleCodeL);
                impressora.ImprimirTexto(eleGgn);
                impressora.ImprimirTexto(eleitemrodaPe1);
                impressora.ImprimirTexto(eleitemrodaPe2);
                impressora.ImprimirCaixa(eleItemRecBranco);
                impressora.ImprimirImagem(variedades);
                impressora.Imprimir();
            }
            catch(Exception erro)
            {
                // Only the message is shown. Failures come from anything between building the
                // printer and Imprimir.
                MessageBox.Show(erro.Message, "CalmeTor");
            }

        }

        /// <summary>
        /// Tipo is dereferenced by Equals, so a null Tipo throws NullReferenceException before the
        /// window is shown.
        /// </summary>
        public EtiquetaSelviTroMaxima(string Tipo)
        {
            // image1 and the XAML title exist only after this call, so the Tipo checks must follow
            // it.
            InitializeComponent();

            // The match is exact and case-sensitive. The XAML title "Etiqueta Cumbuca - " becomes,
            // for example, "Etiqueta Cumbuca - Selvitro Gold". Any other Tipo keeps the bare
            // title and leaves image1 empty.
            if (Tipo.Equals("Selvitro"))
            {
                Title += "Selvitro Gold";
                // The pack URI points to an image resource compiled into the CalmeTor assembly.
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitroGold.png"));
            }
            
            if (Tipo.Equals("Maxima"))
            {
                Title += "Maxima";
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/EtiquetaMaxima.png")); 
            }
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {


            // Only producers with Ativo set are offered; an inactive producer never appears in
            // cbProdutor.
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            // Only active 500 g packages with a non-empty Ean are listed. The Ean can still be
            // shorter than 12 characters, and then cbEmbalagem_SelectionChanged clears the bar code.
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;
            // Preselects the producer whose id is stored in Configuracoes, so the GGN list and L
            // code start from that producer.
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);

            //Verifica as configurações para permitir ou não a troca do Produtor;
            cbProdutor.IsHitTestVisible =
            cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("operador.suporte");
            
            cbEmbalagem.ItemsSource = _embalagens;
            // The date defaults to today. Both the L code and ChecarDados need a date.
            dtColheita.SelectedDate = DateTime.Today;

            // Restores the margin that btnImprimir_Click last wrote to the same Margens setting.
            sldMargem.Value = Margens.Default.CumbucaCopacana;

            // The stored orientation doubles as the logo position. MirroredRotate270 means
            // "Baixo" and HorarioDegrees90 means "Cima", matching what each layout prints with.
            // If neither matches, XAML leaves radCima checked.
            radBaixo.IsChecked = Configuracoes.Default.SelvitroMaximaPosicaoLogo ==
                                 CalmeTor.Impressora.Enumeradores.Orientacao.MirroredRotate270;
            // If the stored value is neither orientation, both assignments give false.
            radCima.IsChecked = Configuracoes.Default.SelvitroMaximaPosicaoLogo ==
                                CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            if (produtor != null)
            {
                // The GGN list follows the producer, so any GGN chosen belongs to the currently
                // selected one.
                cbGgn.ItemsSource = produtor.Ggns;
            }
            else
            {
                // With no producer, the GGN list and label are both cleared.
                cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // The L code depends on the producer too, so it is recomputed for the new one.
            dtColheita_SelectedDateChanged(sender, null);
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ggn = cbGgn.SelectedItem as Ggn;
            if (ggn != null)
            {

                // Produces, for example, "GGN: " followed by ggn.Numero. That is the exact text
                // printed by eleGgn.
                lblGgn.Text = "GGN: " + ggn.Numero;

            }
            else
            {
                // No trailing space, unlike the filled form.
                lblGgn.Text = "GGN:";
            }
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {

            var produtor = cbProdutor.SelectedItem as Produtor;
            // Cleared first, so any unmet condition below (no producer, no exporter, no date)
            // leaves the L code empty.
            lblCodeL.Text = "";
            if (produtor != null)
            {
                if (produtor.Exportador != null)
                {
                    if (dtColheita.SelectedDate != null)
                    {
                        // Trava.DataValida decides whether the date is accepted. Date drops the
                        // time part before the check, while Calcula receives the full SelectedDate
                        // value.
                        if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                            lblCodeL.Text = CodigoL.Calcula(dtColheita.SelectedDate.Value, produtor.Exportador.Sigla,
                                                            produtor.Codigo);
                        else
                        {
                            MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                            // Clearing the date makes ChecarDados fail until a date that passes
                            // DataValida is chosen.
                            dtColheita.SelectedDate = null;
                        }
                    }
                }
            }
        }



        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;
            if (embalagem != null)
            {
                // Only the first two parts of the split are used. "A/B/C" sets lblEmbalagemMista
                // to "A" and lblEmbalagem to "B", and drops "C".
                string[] variedade = embalagem.Variedade.Nome.Split('/');
                if (variedade.Length > 1)
                {
                    lblEmbalagemMista.Text = variedade[0];
                    lblEmbalagem.Text = variedade[1];
                }
                else
                {
                    lblEmbalagem.Text = variedade[0];
                    lblEmbalagemMista.Text = "";
                }

                // Because Window_Loaded only lists packages with Peso 500, this is "500g" for
                // every listed package.
                lblPesoEmbalagem.Text = embalagem.Peso + "g";

                // Only an Ean of 12 or more characters is copied; a shorter one clears the bar
                // code. The bar code element takes the first 12.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                {
                    lblCodBarras.Text = embalagem.Ean;
                }
                else
                {
                    lblCodBarras.Text = "";
                }

            }
            else
            {
                // The printed fields read these labels, so clearing them here also empties what a
                // later print would show.
                lblEmbalagem.Text = "";
                lblPesoEmbalagem.Text = "";
                lblCodBarras.Text = "";
                            
            }
            
        }
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (ChecarDados())
            {
                // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
                // the even neighbour (12.5 becomes 12). The result is saved to disk via
                // Margens.Default.Save.
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();
                // GetValueOrDefault(false) treats an unchecked or null radCima as false, which
                // stores MirroredRotate270. Window_Loaded reads this value back to set the radio
                // buttons.
                Configuracoes.Default.SelvitroMaximaPosicaoLogo = radCima.IsChecked.GetValueOrDefault(false)
                                                                        ? CalmeTor.Impressora.Enumeradores.Orientacao.
                                                                              HorarioDegrees90
                                                                        : CalmeTor.Impressora.Enumeradores.Orientacao.
                                                                              MirroredRotate270;

                // radCima chooses the top layout; otherwise the bottom layout is printed.
                if (radCima.IsChecked.Value)
                    ImprimirLayoutSuperior();
                else
                    ImprimirLayoutInferior();
            }
            else
            {
                // Shown for any failed check in ChecarDados, without saying which field failed.
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");
            }
        }

        private bool ChecarDados()
        {
            // The producer is not checked separately. A GGN can only be chosen from the selected
            // producer's list. The bar code needs 12 characters.
            if (cbEmbalagem.SelectedItem != null && cbGgn.SelectedItem != null && dtColheita.SelectedDate != null && txtQuantidade.Value != null && lblCodBarras.Text.Length >= 12)
            {
                return true;
            }
            return false;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex -1 clears the selection, and the embalagem and GGN handlers empty
            // their derived labels when nothing is selected. The producer, the quantity and the
            // margin are left as they are.
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            // With no date, ChecarDados fails until a new date is picked.
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Slider values are coerced into the slider's Minimum and Maximum, so pressing at a
            // limit leaves the value unchanged.
            sldMargem.Value -= 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value += 1;
        }
    }
}
