/*
 * Builds a vertical 500 g grape label and prints it on an Argox printer through the PPLA wrapper,
 * after showing a preview over a background image picked by the Tipo passed to the constructor.
 * Window_Loaded fills the producer and packaging combos. The selection and date handlers then copy
 * values into the preview labels lblGgn, lblCodeL, lblEmbalagem and lblCodBarras, and the print
 * methods read those labels rather than the entities. btnImprimir_Click runs validaDados, saves
 * the margin and calls ImprimirLayoutPreenchido when chkPreenchida is checked, or
 * ImprimirLayoutElrevik when it is not. Each print method builds a new label and printer, sends
 * the same setup commands, adds its elements and ends with Imprimir.
 */
namespace CalmeTor.WPF.Etiquetas.Cumbuca {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    
    
    public partial class EtiquetaSelvitroMaximaVerticalGP : System.Windows.Window {

        /// <summary>
        /// Replaced by every print method, so it holds only the printer object of the last print.
        /// No handler reads it between prints.
        /// </summary>
        private CalmeTor.Impressora.Argox.ImpressoraPpla impressora;
        /// <summary>
        /// Rebuilt at the start of every print method from lblMargem and txtQuantidade. Later steps
        /// read its Altura for VerticalCenter and its Margem for the bitmap position.
        /// </summary>
        private CalmeTor.Impressora.Elementos.Etiqueta etiqueta;
        /// <summary>
        /// Active producers only, loaded in Window_Loaded. This is the item source of cbProdutor.
        /// </summary>
        private IList<CalmeTor.Data.Entidades.Produtor> _listProdutores;
        /// <summary>
        /// Only active packagings of weight 500 that have a non-empty EAN, ordered by variety name.
        /// This is the item source of cbEmbalagem, so packagings with another weight or no EAN can
        /// never be chosen here.
        /// </summary>
        private IList<CalmeTor.Data.Entidades.Embalagem> _embalagens;
        /// <summary>
        /// Set once by the constructor. "Selvitro" or "Maxima" picks the preview; at print time
        /// only "Selvitro" adds the border and keeps the packaging text unshifted.
        /// </summary>
        private string Tipo;
        
        /// <summary>
        /// Runs when chkPreenchida is checked. It prints only the variable data, which is the
        /// barcode, the lot code, the GGN and the packaging text. The lot code and GGN take their
        /// positions from nmLX/nmLY and nmGgnX/nmGgnY and their size from nmTamFonte, instead of
        /// the fixed coordinates the other layouts use.
        /// </summary>
        private void ImprimirLayoutPreenchido()
        {
            // This runs before the try. If lblMargem or txtQuantidade holds non-numeric text,
            // Convert.ToInt32 throws out of the click handler with no CalmeTor message box. This
            // layout uses 200 as the second size argument, like ImprimirLayoutElrevik, while
            // ImprimirLayout and ImprimirLayout2 use 210.
            this.etiqueta = new CalmeTor.Impressora.Elementos.Etiqueta(320, 200, Convert.ToInt32(this.lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
            // Enum.Parse is case-sensitive and throws when the configured port name is not an
            // ImpressoraPorta member. Because the port is parsed here, outside the try, a bad
            // setting fails even when the switch below goes on to choose USB.
            CalmeTor.Impressora.Enumeradores.ImpressoraPorta porta = (CalmeTor.Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(CalmeTor.Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                string _impressoraMetodo = Configuracoes.Default.ImpressoraMetodo;
                // Only the method value "PPLA" uses the configured port. Any other value,
                // including an empty one, builds the same PPLA printer on USB. Both branches pass
                // the same remaining arguments.
                switch (_impressoraMetodo)
                {
                    case "PPLA":
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);                        
                        break;
                    default:
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, CalmeTor.Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }
                // This setup block is the same in all four print methods: gap sensor, backfeed,
                // vertical centring to the label height, millimetre units set both on the object
                // and by command, speed 'A', temperature from ImpressoraDensidade, removal of
                // stored images, memory clear and OR logic. It comes before every element.
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.Gap);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                this.impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);
                //Imprimir Codigo de Barras
                impressora.ImprimirBarras(new CalmeTor.Impressora.Elementos.ElementoCb(62, 200, 65, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, this.lblCodBarras.Content.ToString().Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal));

                // Uses the same element id "10", bold style and 90° orientation that the fixed
                // layouts give the lot code. Only the position and size come from the numeric
                // controls, and each value is rounded by Convert.ToInt32.
                CalmeTor.Impressora.Elementos.Texto texto = new CalmeTor.Impressora.Elementos.Texto(Convert.ToInt32(this.nmLX.Value), Convert.ToInt32(this.nmLY.Value), 0, 0, Convert.ToInt32(this.nmTamFonte.Value), CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "10", this.lblCodeL.Text);
                impressora.ImprimirTexto(texto);

                // The GGN is drawn with the lot code's font size, nmTamFonte, so resizing one
                // resizes both. Id "08" matches the GGN text of the other layouts.
                CalmeTor.Impressora.Elementos.Texto texto3 = new CalmeTor.Impressora.Elementos.Texto(Convert.ToInt32(this.nmGgnX.Value), Convert.ToInt32(this.nmGgnY.Value), 0, 0, Convert.ToInt32(this.nmTamFonte.Value), CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "08", this.lblGgn.Text);
                impressora.ImprimirTexto(texto3);

                int arranque = 0;
                // For any Tipo other than Selvitro, the packaging text is drawn 8 less in x,
                // e.g. 197 becomes 189 and 213 becomes 205.
                if (!Tipo.Equals("Selvitro"))
                {
                    arranque = 8;
                }

                //Imprimir Texto Embalagem
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // Start position along y for a single-line packaging text. It starts at 57, or
                    // at 46 when the selected packaging's variety is HAPPYVeggie, EasyIn or Baby.
                    int dst = 57;
                    // The selected item can be null after btnLimpar, and the null check then keeps
                    // the default 57. A packaging whose Variedade is null would throw inside the
                    // try and show in the message box.
                    var embalagem = cbEmbalagem.SelectedItem as CalmeTor.Data.Entidades.Embalagem;
                    IList<int> variedades = new List<int>() { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby };
                    if (embalagem != null && variedades.Contains(embalagem.Variedade.VariedadeId))
                    {
                        dst = 46;
                    }

                    // Moves the text 5 lower in y for every character past the ninth, stopping at
                    // 0. For example, 12 characters give 3 steps, so 57 becomes 42, or 46 becomes
                    // 31. For 21 characters the value reaches 2 after 11 steps and the twelfth
                    // step sets it to 0. Texts of 9 characters or fewer keep the start value.
                    for (int i = lblEmbalagem.Text.Length; i > 9; i--)
                    {
                        if (dst <= 4)
                            dst = 0;
                        else
                            dst = dst - 5;
                    }
                    // Single-line packaging text, printed at size 20 in Andale12 with id "17". Its
                    // x is 197 minus arranque, and its y is the dst computed above.
                    var tx = new CalmeTor.Impressora.Elementos.Texto(197 - arranque, dst, 0, 0, 20, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text);
                    impressora.ImprimirTexto(tx);
                }
                else
                {
                    // The slash test reads lblEmbalagem.Text, not the packaging name that
                    // cbEmbalagem_SelectionChanged tests. Because IndexOf found a '/', Split
                    // returns at least two parts, so s[1] exists. Any parts after s[1] are not
                    // printed.
                    string[] s = this.lblEmbalagem.Text.Split('/');
                    // The second part goes on its own line at size 11, at x 197 minus arranque and
                    // y 50, with id "18".
                    var x = new CalmeTor.Impressora.Elementos.Texto(197 - arranque, 50, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "18", s[1], false);
                    CalmeTor.Impressora.Elementos.Texto texto17 = null;
                    if (s[0].Length == 17)
                        texto17 = new CalmeTor.Impressora.Elementos.Texto(213 - arranque, 38, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /");
                    else
                        texto17 = new CalmeTor.Impressora.Elementos.Texto(213 - arranque, 47, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /");
                    // The second part is sent before the first. texto17 is always set by the
                    // if/else above, so it is never null here.
                    impressora.ImprimirTexto(x);
                    impressora.ImprimirTexto(texto17);
                }

                // Must come last. Elements added after this call would not belong to this job.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Catches failures from printer creation, setup, element building and printing,
                // including a Substring on a barcode shorter than 12 characters. It only shows the
                // message, so the method returns normally and the margin saved earlier stays
                // saved.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// A full-layout variant on a 320×210 label. Its fixed texts use FonteDefaultArial at size
        /// 6 or 8 and the weight uses bold Arial. The Selvitro border sits at x 202, and the
        /// packaging text uses fixed x values with no arranque shift and a start dst of 50.
        /// </summary>
        private void ImprimirLayout2()
        {
            // Same as the other print methods apart from the second size argument of 210. The
            // margin and quantity parsing happens outside the try, as it does there.
            this.etiqueta = new CalmeTor.Impressora.Elementos.Etiqueta(320, 210, Convert.ToInt32(this.lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
            CalmeTor.Impressora.Enumeradores.ImpressoraPorta porta = (CalmeTor.Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(CalmeTor.Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                string _impressoraMetodo = Configuracoes.Default.ImpressoraMetodo;
                switch (_impressoraMetodo)
                {
                    case "PPLA":
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    default:
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, CalmeTor.Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.Gap);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                this.impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);
                
                // Each element gets a distinct id from "01" to "19" within this method, and the
                // same text keeps the same id in every layout, for example "03" for the origin
                // line and "16" for the English product name.
                CalmeTor.Impressora.Elementos.Texto texto = new CalmeTor.Impressora.Elementos.Texto(20, 20, 0, 0, 06, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "01", "Sample Produce Distributors, Example Street 1, 00000 Sample City");
                CalmeTor.Impressora.Elementos.Texto texto2 = new CalmeTor.Impressora.Elementos.Texto(27, 20, 0, 0, 06, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Sample Produce Distributors");

                // A rule at x 39, between the second address line at 27 and the origin line at 40.
                CalmeTor.Impressora.Elementos.Linha linha = new CalmeTor.Impressora.Elementos.Linha(39, 18, 1, 178, 'N');

                CalmeTor.Impressora.Elementos.Texto texto3 = new CalmeTor.Impressora.Elementos.Texto(40, 6, 0, 0, 06, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil");
                // Encodes the first 12 characters of lblCodBarras. Its third argument is 60, where
                // the other layouts pass 65, and its y of 205 matches ImprimirLayout.
                CalmeTor.Impressora.Elementos.ElementoCb elementoCb = new CalmeTor.Impressora.Elementos.ElementoCb(65, 205, 60, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, this.lblCodBarras.Content.ToString().Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal);
                CalmeTor.Impressora.Elementos.Texto texto8 = new CalmeTor.Impressora.Elementos.Texto(65, 93, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "09", "L");
                CalmeTor.Impressora.Elementos.Texto texto33 = new CalmeTor.Impressora.Elementos.Texto(65, 20, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "10", this.lblCodeL.Text);
                CalmeTor.Impressora.Elementos.Texto textoGgn = new CalmeTor.Impressora.Elementos.Texto(76, 78, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN");
                CalmeTor.Impressora.Elementos.Texto texto7 = new CalmeTor.Impressora.Elementos.Texto(76, 5, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "08", this.lblGgn.Text);
                CalmeTor.Impressora.Elementos.Texto texto6 = new CalmeTor.Impressora.Elementos.Texto(87, 40, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE");
                CalmeTor.Impressora.Elementos.Texto texto5 = new CalmeTor.Impressora.Elementos.Texto(84, 29, 0, 0, 22, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I");
                CalmeTor.Impressora.Elementos.Texto texto4 = new CalmeTor.Impressora.Elementos.Texto(99, 38, 0, 0, 22, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "04", "500g");
                CalmeTor.Impressora.Elementos.Texto texto15 = new CalmeTor.Impressora.Elementos.Texto(147, 37, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer");
                CalmeTor.Impressora.Elementos.Texto texto14 = new CalmeTor.Impressora.Elementos.Texto(147, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön");
                CalmeTor.Impressora.Elementos.Texto texto13 = new CalmeTor.Impressora.Elementos.Texto(159, 33, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor");
                CalmeTor.Impressora.Elementos.Texto texto12 = new CalmeTor.Impressora.Elementos.Texto(159, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben");
                CalmeTor.Impressora.Elementos.Texto texto11 = new CalmeTor.Impressora.Elementos.Texto(171, 34, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven");
                CalmeTor.Impressora.Elementos.Texto texto10 = new CalmeTor.Impressora.Elementos.Texto(171, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes");

                // Elements are sent in a fixed order: the address lines, the rule, the origin, the
                // barcode, then the lot, GGN, class, weight and translated names. They are sent
                // only after all of them have been built.
                impressora.ImprimirTexto(texto);
                impressora.ImprimirTexto(texto2);

                impressora.ImprimirLinha(linha);

                impressora.ImprimirTexto(texto3);

                impressora.ImprimirBarras(elementoCb);

                impressora.ImprimirTexto(texto8);
                impressora.ImprimirTexto(texto33);
                impressora.ImprimirTexto(textoGgn);
                impressora.ImprimirTexto(texto7);
                impressora.ImprimirTexto(texto6);
                impressora.ImprimirTexto(texto5);
                impressora.ImprimirTexto(texto4);
                impressora.ImprimirTexto(texto15);
                impressora.ImprimirTexto(texto14);
                impressora.ImprimirTexto(texto13);
                impressora.ImprimirTexto(texto12);
                impressora.ImprimirTexto(texto11);
                impressora.ImprimirTexto(texto10);

                //Verificar se adiciona a borda na impressao
                if (Tipo.Equals("Selvitro"))
                {
                    // Only Selvitro gets this border, at x 202 and 210 long, which is the full
                    // height passed to Etiqueta here. Other Tipo values print without it, and this
                    // layout does not shift anything in their place.
                    CalmeTor.Impressora.Elementos.Linha linha2 = new CalmeTor.Impressora.Elementos.Linha(202, 0, 44, 210, 'N');
                    impressora.ImprimirLinha(linha2);
                }

                //Imprimir Texto Embalagem
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {                    
                    // The same 5-per-character stepping as the other layouts, but starting at 50
                    // with no variety check. For example, a 14-character text takes 5 steps, so 50
                    // becomes 25.
                    int corte = 9;
                    int dst = 50;
                    for (int i = lblEmbalagem.Text.Length; i > corte; i--)
                    {
                        if (dst <= 4)
                            dst = 0;
                        else
                            dst = dst - 5;
                    }
                    // Fixed x 205 in bold Arial at size 14. This differs from the Andale12 size 20
                    // used for the same id "17" in the other layouts.
                    var tx = new CalmeTor.Impressora.Elementos.Texto(205, dst, 0, 0, 14, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "17", lblEmbalagem.Text);
                    impressora.ImprimirTexto(tx);
                }
                else
                {
                    // Slash split as in the other layouts. Here the second part goes to x 201, y
                    // 35, and the first part to x 219 at y 23 when it has exactly 17 characters,
                    // otherwise at y 32.
                    string[] s = lblEmbalagem.Text.Split('/');
                    var x = new CalmeTor.Impressora.Elementos.Texto(201, 35, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "18", s[1], false);
                    CalmeTor.Impressora.Elementos.Texto x1 = null;
                    if (s[0].Length == 17)
                        x1 = new CalmeTor.Impressora.Elementos.Texto(219, 23, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "19", s[0] + " /");
                    else
                        x1 = new CalmeTor.Impressora.Elementos.Texto(219, 32, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "19", s[0] + " /");
                    impressora.ImprimirTexto(x);
                    impressora.ImprimirTexto(x1);

                }

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }

        }

        /// <summary>
        /// A full layout on a 320×210 label with Encased24 header texts and the origin in one line.
        /// It has the Selvitro border at x 198 and an 8 shift in x for other types. Its packaging
        /// text starts from dst 57 with no variety check, and it loads no bitmap.
        /// </summary>
        private void ImprimirLayout()
        {
            this.etiqueta = new CalmeTor.Impressora.Elementos.Etiqueta(320, 210, Convert.ToInt32(this.lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
            CalmeTor.Impressora.Enumeradores.ImpressoraPorta porta = (CalmeTor.Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(CalmeTor.Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                string _impressoraMetodo = Configuracoes.Default.ImpressoraMetodo;
                switch (_impressoraMetodo)
                {
                    case "PPLA":
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    default:
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, CalmeTor.Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.Gap);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                this.impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();                
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);
                
                //Imprimir Texto padrão do layout
                    CalmeTor.Impressora.Elementos.Texto texto = new CalmeTor.Impressora.Elementos.Texto(18, 20, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "01", "Sample Produce Distributors, Example Street 1, 00000 Sample City");
                    // The header lines sit at x 18 and 27 with size 7 in Encased24.
                    // ImprimirLayoutElrevik uses the same texts moved 10 less in x, at 8 and 17.
                    CalmeTor.Impressora.Elementos.Texto texto2 = new CalmeTor.Impressora.Elementos.Texto(27, 23, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Sample Produce Distributors");

                    // A rule under the header at x 39, 168 long, ending before the barcode starts
                    // at x 65.
                    CalmeTor.Impressora.Elementos.Linha linha = new CalmeTor.Impressora.Elementos.Linha(39, 20, 1, 168, 'N');

                    CalmeTor.Impressora.Elementos.Texto texto3 = new CalmeTor.Impressora.Elementos.Texto(40, 6, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien. Oprindelsesland Brasilien. Product of Brazil");
                    // Substring(0, 12) throws when lblCodBarras holds fewer than 12 characters.
                    // validaDados normally refuses that case, and if it is reached the catch shows
                    // the message.
                    CalmeTor.Impressora.Elementos.ElementoCb elementoCb = new CalmeTor.Impressora.Elementos.ElementoCb(65, 205, 65, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, this.lblCodBarras.Content.ToString().Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal);
                    CalmeTor.Impressora.Elementos.Texto texto8 = new CalmeTor.Impressora.Elementos.Texto(65, 93, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "09", "L");
                    CalmeTor.Impressora.Elementos.Texto texto33 = new CalmeTor.Impressora.Elementos.Texto(65, 20, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "10", this.lblCodeL.Text);
                    CalmeTor.Impressora.Elementos.Texto textoGgn = new CalmeTor.Impressora.Elementos.Texto(76, 78, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN");
                    CalmeTor.Impressora.Elementos.Texto texto7 = new CalmeTor.Impressora.Elementos.Texto(76, 5, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "08", this.lblGgn.Text);
                    CalmeTor.Impressora.Elementos.Texto texto6 = new CalmeTor.Impressora.Elementos.Texto(87, 40, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE");
                    CalmeTor.Impressora.Elementos.Texto texto5 = new CalmeTor.Impressora.Elementos.Texto(84, 29, 0, 0, 22, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I");
                    // The weight is printed in Andale12 at size 26. ImprimirLayout2 uses bold
                    // Arial at size 22 and x 99 instead.
                    CalmeTor.Impressora.Elementos.Texto texto4 = new CalmeTor.Impressora.Elementos.Texto(96, 38, 0, 0, 26, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "04", "500g");
                    CalmeTor.Impressora.Elementos.Texto texto15 = new CalmeTor.Impressora.Elementos.Texto(151, 37, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer");
                    CalmeTor.Impressora.Elementos.Texto texto14 = new CalmeTor.Impressora.Elementos.Texto(151, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön");
                    CalmeTor.Impressora.Elementos.Texto texto13 = new CalmeTor.Impressora.Elementos.Texto(163, 33, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor");
                    CalmeTor.Impressora.Elementos.Texto texto12 = new CalmeTor.Impressora.Elementos.Texto(163, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben");
                    CalmeTor.Impressora.Elementos.Texto texto11 = new CalmeTor.Impressora.Elementos.Texto(175, 34, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven");
                    CalmeTor.Impressora.Elementos.Texto texto10 = new CalmeTor.Impressora.Elementos.Texto(175, 105, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes");

                    impressora.ImprimirTexto(texto);
                    impressora.ImprimirTexto(texto2);
                    
                    impressora.ImprimirLinha(linha);

                    impressora.ImprimirTexto(texto3);

                    impressora.ImprimirBarras(elementoCb);

                    impressora.ImprimirTexto(texto8);
                    impressora.ImprimirTexto(texto33);
                    impressora.ImprimirTexto(textoGgn);
                    impressora.ImprimirTexto(texto7);
                    impressora.ImprimirTexto(texto6);
                    impressora.ImprimirTexto(texto5);
                    impressora.ImprimirTexto(texto4);
                    impressora.ImprimirTexto(texto15);
                    impressora.ImprimirTexto(texto14);
                    impressora.ImprimirTexto(texto13);
                    impressora.ImprimirTexto(texto12);
                    impressora.ImprimirTexto(texto11);
                    impressora.ImprimirTexto(texto10);

                    // Declared before the border check so that the else branch can set it to 8 for
                    // every type other than Selvitro. The packaging text x values below then
                    // become 195, 192 and 210 instead of 203, 200 and 218.
                    int arranque = 0;
                //Verificar se adiciona a borda na impressao
                if (Tipo.Equals("Selvitro"))
                {
                    //Imprimir Linha                
                    CalmeTor.Impressora.Elementos.Linha linha2 = new CalmeTor.Impressora.Elementos.Linha(198, 0, 42, 210, 'N');
                    impressora.ImprimirLinha(linha2);
                }
                else
                {
                    arranque = 8;
                }

                //Imprimir Texto Embalagem
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // This layout always starts at 57, even for the HAPPYVeggie, EasyIn and Baby
                    // varieties that ImprimirLayoutElrevik and ImprimirLayoutPreenchido start at
                    // 46. For example, a 10-character text prints at y 52.
                    int dst = 57;
                    for (int i = lblEmbalagem.Text.Length; i > 9; i--)
                    {
                        if (dst <= 4)
                            dst = 0;
                        else
                            dst = dst - 5;
                    }
                    var tx = new CalmeTor.Impressora.Elementos.Texto(203 - arranque, dst, 0, 0, 20, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text);
                    impressora.ImprimirTexto(tx);
                }
                else
                {
                    string[] s = this.lblEmbalagem.Text.Split('/');
                    // Sends the elements directly instead of through locals. The second part of
                    // the split goes first, at y 55.
                    impressora.ImprimirTexto(new CalmeTor.Impressora.Elementos.Texto(200 - arranque, 55, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "18", s[1], false));
                    // Same 17-character rule as the other layouts, with y 43 or 52 here.
                    if (s[0].Length == 17)
                        impressora.ImprimirTexto(new CalmeTor.Impressora.Elementos.Texto(218 - arranque, 43, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /"));
                    else
                        impressora.ImprimirTexto(new CalmeTor.Impressora.Elementos.Texto(218 - arranque, 52, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /"));
                }

                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// Full layout, used when chkPreenchida is unchecked. It prints the fixed address and
        /// origin texts, a rule, the barcode, lot code, GGN, class, weight and the translated
        /// product names. It then adds the Selvitro border, the packaging text and the bitmap
        /// from img/GP_v.bmp. Elements are built first and then sent in the order of the calls
        /// below.
        /// </summary>
        private void ImprimirLayoutElrevik()
        {
            this.etiqueta = new CalmeTor.Impressora.Elementos.Etiqueta(320, 200, Convert.ToInt32(this.lblMargem.Text), Convert.ToInt32(this.txtQuantidade.Text), 3, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
            CalmeTor.Impressora.Enumeradores.ImpressoraPorta porta = (CalmeTor.Impressora.Enumeradores.ImpressoraPorta)Enum.Parse(typeof(CalmeTor.Impressora.Enumeradores.ImpressoraPorta), Configuracoes.Default.ImpressoraPorta);
            try
            {
                string _impressoraMetodo = Configuracoes.Default.ImpressoraMetodo;
                switch (_impressoraMetodo)
                {
                    case "PPLA":
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, porta, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                    default:
                        impressora = new CalmeTor.Impressora.Argox.ImpressoraPpla(etiqueta, CalmeTor.Impressora.Enumeradores.ImpressoraPorta.USB, false, 10, CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                        break;
                }
                impressora.SensorTipo(CalmeTor.Impressora.Enumeradores.ImpressoraSensor.Gap);
                impressora.Backfeed(420);
                impressora.VerticalCenter(etiqueta.Altura);
                impressora.Syssetting(2, 0, 0, 0, 0);
                this.impressora.Unidade = CalmeTor.Impressora.Enumeradores.Unidade.Milimetros;
                impressora.SetarUnidade(CalmeTor.Impressora.Enumeradores.Unidade.Milimetros);
                impressora.SetarVelocidade('A');
                impressora.SetarTemperatura(Configuracoes.Default.ImpressoraDensidade);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(CalmeTor.Impressora.Enumeradores.Logica.Ou);

                CalmeTor.Impressora.Elementos.Texto texto = new CalmeTor.Impressora.Elementos.Texto(8, 15, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "01", "Sample Produce Distributors, Example Street 1, 00000 Sample City");
                CalmeTor.Impressora.Elementos.Texto texto2 = new CalmeTor.Impressora.Elementos.Texto(17, 18, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "02", "Packed for Sample Produce Distributors");

                CalmeTor.Impressora.Elementos.Linha linha = new CalmeTor.Impressora.Elementos.Linha(30, 15, 1, 168, 'N');

                // The origin is split over two lines. texto1, at x 33 with id "40", is built here
                // but sent only near the end, after the packaging text. texto3 goes out with the
                // other fixed texts.
                CalmeTor.Impressora.Elementos.Texto texto3 = new CalmeTor.Impressora.Elementos.Texto(43, 37, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "03", "Ursprung Brasilien . Oprindelsesland Brasilien");
                CalmeTor.Impressora.Elementos.Texto texto1 = new CalmeTor.Impressora.Elementos.Texto(33, 37, 0, 0, 07, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Encased24, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "40", "Product of Brazil . Kraj pochodzenia Brazylia");
                // Only the first 12 characters of lblCodBarras are encoded. The selection handler
                // fills it only from an EAN of 12 or more characters, and validaDados refuses a
                // shorter value. One that got here would throw, and the catch would show it.
                CalmeTor.Impressora.Elementos.ElementoCb elementoCb = new CalmeTor.Impressora.Elementos.ElementoCb(65, 200, 65, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.TipoCodigoBarra.EAN128, 2, this.lblCodBarras.Content.ToString().Substring(0, 12), CalmeTor.Impressora.Enumeradores.CodigoBarra.Normal);
                // Most y values here are 5 below those in ImprimirLayout, for example 93 becomes
                // 88 and 20 becomes 15. A few are not, for example 5 becomes 1 and 37 becomes 34.
                // Keep these together if the layout moves.
                CalmeTor.Impressora.Elementos.Texto texto8 = new CalmeTor.Impressora.Elementos.Texto(65, 88, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "09", "L");
                CalmeTor.Impressora.Elementos.Texto texto33 = new CalmeTor.Impressora.Elementos.Texto(65, 15, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "10", this.lblCodeL.Text);
                CalmeTor.Impressora.Elementos.Texto textoGgn = new CalmeTor.Impressora.Elementos.Texto(76, 73, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "07", "GGN");
                CalmeTor.Impressora.Elementos.Texto texto7 = new CalmeTor.Impressora.Elementos.Texto(76, 1, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "08", this.lblGgn.Text);
                CalmeTor.Impressora.Elementos.Texto texto6 = new CalmeTor.Impressora.Elementos.Texto(87, 35, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "05", "CAT/KLASSE");
                CalmeTor.Impressora.Elementos.Texto texto5 = new CalmeTor.Impressora.Elementos.Texto(84, 24, 0, 0, 22, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Negrito, "06", "I");
                CalmeTor.Impressora.Elementos.Texto texto4 = new CalmeTor.Impressora.Elementos.Texto(96, 33, 0, 0, 26, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "04", "500g");
                // The translated product names come in three rows of two, at x 151, 163 and 175.
                // Their y is about 100 for the right column and between 28 and 34 for the left.
                CalmeTor.Impressora.Elementos.Texto texto15 = new CalmeTor.Impressora.Elementos.Texto(151, 34, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "11", "Stenfrie Druer");
                CalmeTor.Impressora.Elementos.Texto texto14 = new CalmeTor.Impressora.Elementos.Texto(151, 100, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "12", "Rypäle siemenetön");
                CalmeTor.Impressora.Elementos.Texto texto13 = new CalmeTor.Impressora.Elementos.Texto(163, 28, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "13", "Kärnfria druvor");
                CalmeTor.Impressora.Elementos.Texto texto12 = new CalmeTor.Impressora.Elementos.Texto(163, 100, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "14", "Kernlose Trauben");
                CalmeTor.Impressora.Elementos.Texto texto11 = new CalmeTor.Impressora.Elementos.Texto(175, 29, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "15", "Pitloze druiven");
                CalmeTor.Impressora.Elementos.Texto texto10 = new CalmeTor.Impressora.Elementos.Texto(175, 100, 0, 0, 08, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.FonteDefaultArial, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "16", "Seedless grapes");

                impressora.ImprimirTexto(texto);
                impressora.ImprimirTexto(texto2);

                impressora.ImprimirLinha(linha);

                impressora.ImprimirTexto(texto3);

                impressora.ImprimirBarras(elementoCb);

                impressora.ImprimirTexto(texto8);
                impressora.ImprimirTexto(texto33);
                impressora.ImprimirTexto(textoGgn);
                impressora.ImprimirTexto(texto7);
                impressora.ImprimirTexto(texto6);
                impressora.ImprimirTexto(texto5);
                impressora.ImprimirTexto(texto4);
                impressora.ImprimirTexto(texto15);
                impressora.ImprimirTexto(texto14);
                impressora.ImprimirTexto(texto13);
                impressora.ImprimirTexto(texto12);
                impressora.ImprimirTexto(texto11);
                impressora.ImprimirTexto(texto10);

                // Has to be set before the packaging branch, which subtracts it from every x it
                // uses.
                int arranque = 0;
                // Only Selvitro gets the border line. Other types print without it and move the
                // packaging text 8 less in x instead, e.g. 203 becomes 195 and 200 becomes 192.
                if (Tipo.Equals("Selvitro"))
                {
                    //Imprimir Linha
                    CalmeTor.Impressora.Elementos.Linha linha2 = new CalmeTor.Impressora.Elementos.Linha(198, 0, 42, 205, 'N');
                    impressora.ImprimirLinha(linha2);
                }
                else
                {
                    arranque = 8;
                }

                //Imprimir Texto Embalagem
                if (lblEmbalagem.Text.IndexOf('/') < 0)
                {
                    // Start y for single-line packaging text. It is 57, or 46 for the HAPPYVeggie,
                    // EasyIn and Baby varieties of the selected packaging.
                    int dst = 57;
                    var embalagem = cbEmbalagem.SelectedItem as CalmeTor.Data.Entidades.Embalagem;
                    IList<int> variedades = new List<int>() { (int)Enums.VariedadeCg.HAPPYVeggie, (int)Enums.VariedadeCg.EasyIn, (int)Enums.VariedadeCg.Baby };
                    if (embalagem != null && variedades.Contains(embalagem.Variedade.VariedadeId))
                    {
                        dst = 46;
                    }

                    // Steps y down 5 for each character past the ninth and stops at 0. For
                    // example, a 15-character text takes 6 steps, so 57 becomes 27, or 46 becomes
                    // 16.
                    for (int i = lblEmbalagem.Text.Length; i > 9; i--)
                    {
                        if (dst <= 4)
                            dst = 0;
                        else
                            dst = dst - 5;
                    }

                    // With no border, a Tipo other than Selvitro prints this at x 195 instead of
                    // 203.
                    var tx = new CalmeTor.Impressora.Elementos.Texto(203 - arranque, dst, 0, 0, 20, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "17", lblEmbalagem.Text);
                    impressora.ImprimirTexto(tx);
                }
                else
                {

                    // At least two parts exist because a '/' was found. s[1] prints at y 50, and
                    // s[0] with " /" prints at y 38 when it has exactly 17 characters, otherwise
                    // at 47.
                    string[] s = this.lblEmbalagem.Text.Split('/');
                    var x = new CalmeTor.Impressora.Elementos.Texto(200 - arranque, 50, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "18", s[1], false);
                    CalmeTor.Impressora.Elementos.Texto texto17 = null;
                    if (s[0].Length == 17)
                        texto17 = new CalmeTor.Impressora.Elementos.Texto(218 - arranque, 38, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /");
                    else
                        texto17 = new CalmeTor.Impressora.Elementos.Texto(218 - arranque, 47, 0, 0, 11, CalmeTor.Impressora.Enumeradores.Orientacao.HorarioDegrees90, CalmeTor.Impressora.Enumeradores.FonteNomes.Andale12, CalmeTor.Impressora.Enumeradores.FonteEstilo.Normal, "19", s[0] + " /");
                    impressora.ImprimirTexto(x);
                    impressora.ImprimirTexto(texto17);
                }

                //Carregar imagem na impressora
                var caminhoImagem = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img/GP_v.bmp");
                // The second origin line goes out after the packaging text and just before the
                // bitmap. Moving it does not change its position, since the position is set in its
                // constructor.
                impressora.ImprimirTexto(texto1);
                // A static call on the Ppla class rather than on impressora. Its x adds
                // etiqueta.Margem by hand, so a margin of 4 puts the bitmap at 39. The file path
                // is img/GP_v.bmp under the application base directory, and this call must come
                // before Imprimir.
                CalmeTor.Impressora.Argox.Ppla.A_Get_Graphic_ColorBMP(35 + etiqueta.Margem, 10, 1, 'b', caminhoImagem);
                // Ends the job after the bitmap has been loaded.
                impressora.Imprimir();
            }
            catch (Exception ex)
            {
                // Shows any failure from the try block with its message. The method returns
                // without rethrowing.
                MessageBox.Show(ex.Message, "CalmeTor");
            }
        }

        /// <summary>
        /// t is compared case-sensitively with "Selvitro" and "Maxima", and a null t throws at
        /// the first Equals. Any other value leaves the title ending in "- " and sets no preview
        /// image.
        /// </summary>
        public EtiquetaSelvitroMaximaVerticalGP(string t)
        {
            // Tipo is stored before anything else runs. The print methods read it later to choose
            // the border and the x shift.
            this.Tipo = t;
            InitializeComponent();
            if (Tipo.Equals("Selvitro"))
            {
                // Appends to the title set in XAML. "Selvitro Gold" is shown while the print code
                // still compares Tipo with "Selvitro".
                this.Title += "Selvitro Gold";
                // The preview background comes from a pack URI resource in the CalmeTor assembly.
                // chkPreenchida_Unchecked sets the same image again.
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));
                // Black packaging text over the Selvitro preview.
                System.Windows.Media.Brush EmbalagemColor = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                // The Selvitro preview moves the overlay labels by fixed offsets from their XAML
                // margins. Example: lblGgn goes from left 479, top 230 to left 467, top 239.
                var l = lblGgn.Margin;
                l.Top = l.Top + 9;
                l.Left = l.Left - 12;
                lblGgn.Margin = l;
                l = lblCodeL.Margin;
                l.Top = l.Top + 11;
                l.Left = l.Left - 12;
                lblCodeL.Margin = l;
                l = lblCodBarras.Margin;
                l.Top = l.Top + 4;
                l.Left = l.Left - 10;
                lblCodBarras.Margin = l;
                lblEmbalagem.Foreground = EmbalagemColor;
            }
            // A separate if, not else-if. Both comparisons run, but since they test different
            // strings at most one can match.
            if (Tipo.Equals("Maxima"))
            {
                this.Title += "Maxima";
                // The Maxima preview has its own image and black packaging text but no label
                // offsets, so the overlay labels keep their XAML margins.
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));
                System.Windows.Media.Brush EmbalagemColor = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                lblEmbalagem.Foreground = EmbalagemColor;
            }
        }

        /// <summary>
        /// Runs each time the window loads. Both lists are loaded again through Fachada and
        /// filtered in memory.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _listProdutores = CalmeTor.Fachada.Fachada
            .ObterTodosProdutores()
            .Where(x => x.Ativo).ToList();

            _embalagens = CalmeTor.Fachada.Fachada.ObterTodasEmbalagens()
            .Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean))
            .OrderBy(x => x.Variedade.Nome)
            .ToList();

            cbProdutor.ItemsSource = _listProdutores;
            // The producer configured by ProdutorId is preselected. The resulting SelectionChanged
            // fills cbGgn with that producer's GGNs and recomputes the lot code.
            cbProdutor.SelectedItem = CalmeTor.Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // When neither PodeMudarProdutor is set nor the last login is "usuario", the combo can
            // be neither clicked nor focused, which keeps the configured producer.
            this.cbProdutor.IsHitTestVisible = this.cbProdutor.Focusable = Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("usuario");
            cbEmbalagem.ItemsSource = _embalagens;
           
            // Set after the producer. The resulting SelectedDateChanged needs a producer to
            // compute lblCodeL, and the producer's SelectionChanged recomputes it as well.
            dtColheita.SelectedDate = DateTime.Today;
            // Starts from the saved margin setting. btnImprimir_Click writes the same setting back
            // before each print.
            sldMargem.Value = Margens.Default.CumbucaCopacana;
        }

        /// <summary>
        /// Clearing the selections fires their handlers, which empty lblEmbalagem, lblCodBarras,
        /// lblGgn and lblCodeL. The producer, quantity and margin stay as they are.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        /// <summary>
        /// Moves the margin one step. Slider keeps Value inside its Minimum and Maximum, so
        /// repeated clicks stop at the limits.
        /// </summary>
        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value = sldMargem.Value - 1;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            // Same one-step change in the other direction.
            sldMargem.Value = sldMargem.Value + 1;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills the GGN combo from the chosen producer. With no producer it empties both the GGN
        /// combo and the GGN label.
        /// </summary>
        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as CalmeTor.Data.Entidades.Produtor;
            if (produtor != null)
            {
                // Only the item source is replaced here. lblGgn changes through
                // cbGgn_SelectionChanged.
                this.cbGgn.ItemsSource = produtor.Ggns;
            }
            else
            {
                this.cbGgn.ItemsSource = null;
                lblGgn.Text = "";
            }
            // The lot code follows the producer, so it is recomputed for the current date.
            dtColheita_SelectedDateChanged(sender, null);
        }

        /// <summary>
        /// Fills the packaging text and barcode preview from the chosen packaging, or clears both
        /// when none is selected.
        /// </summary>
        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var embalagem = this.cbEmbalagem.SelectedItem as CalmeTor.Data.Entidades.Embalagem;
            if (embalagem != null)
            {
                this.lblEmbalagem.FontSize = embalagem.Nome.IndexOf('/') < 0 ? 20 : 14;                
                if (embalagem.Nome.IndexOf('/') < 0)
                {
                    this.lblEmbalagem.FontSize = 20;
                    // Single-line packaging text is shown in the variety name in upper case, at
                    // margin 325,110. The print methods later shift it by its length.
                    this.lblEmbalagem.Margin = new System.Windows.Thickness(325, 110, 0, 0);
                    this.lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                }
                else
                {
                    string[] split1;
                    // The result depends on chkPreenchida at the moment of selection. The check
                    // handlers only move labels and swap the image, so they do not rebuild this
                    // text.
                    if (chkPreenchida.IsChecked == true)
                    {
                        // Slashes become spaces and the first and third words are kept: "AAA
                        // BBB/CCC DDD" gives "AAA + CCC". A name of only two words, "AAA/BBB",
                        // keeps both: "AAA + BBB".
                        string split = string.Join(" ", embalagem.Nome.Split('/'));
                        split1 = split.Split(' ');
                        this.lblEmbalagem.Text = split1[0] + " + " + split1[split1.Length > 2 ? 2 : 1];
                    }
                    else
                    {
                        // Full layout with a slashed name: small text at margin 322,118, showing
                        // the variety name instead of the packaging name.
                        this.lblEmbalagem.FontSize = 10;
                        this.lblEmbalagem.Margin = new System.Windows.Thickness(322, 118, 0, 0);
                        this.lblEmbalagem.Text = embalagem.Variedade.Nome.ToUpper();
                    }
                }

                // Printing takes the first 12 characters, so an EAN shorter than 12 characters
                // empties lblCodBarras and validaDados refuses it.
                if (embalagem.Ean != null && embalagem.Ean.Length >= 12)
                {
                    // The whole EAN is shown here. The print methods encode only its first 12
                    // characters.
                    lblCodBarras.Content = embalagem.Ean;                    
                }
                else
                {
                    lblCodBarras.Content = "";
                }
            }
            else
            {
                this.lblEmbalagem.Text = "";
                this.lblCodBarras.Content = "";
            }
        }

        /// <summary>
        /// Copies the chosen GGN number into the label that the print methods read. With none
        /// selected, the label is emptied.
        /// </summary>
        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ggn = this.cbGgn.SelectedItem as CalmeTor.Data.Entidades.Ggn;

            if (ggn != null)
            {
                lblGgn.Text = ggn.Numero;                            
            }
            else
            {
                this.lblGgn.Text = "";
            }
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // This runs when the date changes and when the producer changes.
            var produtor = this.cbProdutor.SelectedItem as CalmeTor.Data.Entidades.Produtor;

            // Cleared first, so every path that does not compute a code leaves it empty.
            // validaDados reads an empty lot code as a missing date.
            this.lblCodeL.Text = "";
            

            // Without a producer, or when the producer has no exporter, no lot code is produced
            // and printing is refused.
            if (produtor != null && produtor.Exportador != null)
            {
                if (this.dtColheita.SelectedDate != null)
                {
                    // Trava.DataValida checks the harvest date. If it fails, the date is cleared,
                    // which runs this handler again with a null date and only empties the label.
                    if (CalmeTor.Fachada.Trava.DataValida(this.dtColheita.SelectedDate.Value.Date))
                    {
                        // The lot code is built from the harvest date, the exporter's Sigla and
                        // the producer's Codigo.
                        this.lblCodeL.Text = CalmeTor.WPF.Utils.CodigoL.Calcula(this.dtColheita.SelectedDate.Value, produtor.Exportador.Sigla, produtor.Codigo);
                    }
                    else
                    {
                        MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                        this.dtColheita.SelectedDate = null;
                    }
                }
            }
        }

        /// <summary>
        /// Prints only after validation. The margin is rounded by Convert.ToInt32 (2.5 becomes 2,
        /// 3.5 becomes 4) and saved before printing, so it stays saved even when printing fails.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            if (validaDados())
            {
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                // Checked prints the variable data onto a pre-printed label. Unchecked prints the
                // full Elrevik layout with the fixed texts and the bitmap.
                if (chkPreenchida.IsChecked.Value)
                {
                    ImprimirLayoutPreenchido();
                }
                else
                {
                    ImprimirLayoutElrevik();
                }


            }
        }

        /// <summary>
        /// Checks the preview state, not the entities. It returns false and shows one message when
        /// the quantity, the barcode, the packaging text or the lot code is missing.
        /// </summary>
        private bool validaDados()
        {
            bool valido = true;
            string mensagemRetorno = null;
            // All checks run. When several fail, only the last message is shown, so the date
            // one wins.
            if (txtQuantidade.Value == null)
            {
                mensagemRetorno = "Informe a quantidade";
                valido = false;
            }
            // Convert.ToString gives "" for null content, so both an empty and a missing barcode
            // fail this 12-character test.
            if (Convert.ToString(lblCodBarras.Content).Length < 12)
            {
                mensagemRetorno = "Selecione uma embalagem com código de barras";
                valido = false;
            }
            if (lblEmbalagem.Text.Equals(""))
            {
                mensagemRetorno = "Selecione uma embalagem";
                valido = false;
            }
            if (lblCodeL.Text.Equals(""))
            {
                mensagemRetorno = "Selecione uma data";
                valido = false;
            }


            // Only the message from the last failing check is shown.
            if (!valido)
            {
                MessageBox.Show(mensagemRetorno, "Campos inválidos");
            }

            return valido;


        }

        /// <summary>
        /// These absolute positions equal what the Selvitro constructor derives from the XAML,
        /// e.g. lblGgn at 479-12=467 left and 230+9=239 top.
        /// </summary>
        private void chkPreenchida_Checked(object sender, RoutedEventArgs e)
        {
            // Switches the preview to the pre-printed label image.
            image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/CGGP.png"));
            // Black text for the packaging label, the same colour the constructor sets.
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = (Color)ColorConverter.ConvertFromString("#000000");
            // Absolute margins, so checking the box again gives the same positions.
            var l = lblGgn.Margin;
            l.Top = 239;
            l.Left = 467;
            lblGgn.Margin = l;

            l = lblCodeL.Margin;
            l.Top = 251;
            l.Left = 450;
            lblCodeL.Margin = l;

            l = lblCodBarras.Margin;
            l.Top = 255;
            l.Left = 343;
            lblCodBarras.Margin = l;

            lblEmbalagem.Foreground = brush;
        }

        /// <summary>
        /// Shows the Selvitro image whatever the Tipo, Maxima included.
        /// </summary>
        private void chkPreenchida_Unchecked(object sender, RoutedEventArgs e)
        {
            image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical2.jpg"));
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = (Color)ColorConverter.ConvertFromString("#000000");
            // The offsets apply to the current margins. After chkPreenchida_Checked has set lblGgn
            // to 467 left and 239 top, this gives 455 and 248. Starting from the XAML margins it
            // gives the constructor's 467 and 239.
            var l = lblGgn.Margin;
            l.Top = l.Top + 9;
            l.Left = l.Left - 12;
            lblGgn.Margin = l;
            l = lblCodeL.Margin;
            l.Top = l.Top + 11;
            l.Left = l.Left - 12;
            lblCodeL.Margin = l;
            l = lblCodBarras.Margin;
            l.Top = l.Top + 4;
            l.Left = l.Left - 10;
            lblCodBarras.Margin = l;
            // Keeps the packaging text black, as the other handlers do.
            lblEmbalagem.Foreground = brush;
        }
    }
}
