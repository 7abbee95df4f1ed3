/*
 * Holds one text field of a label: font choice, style flags, id and content. On construction it
 * replaces the given largura with a width measured from the text. The measure maps FonteNome to a
 * family name through FormataFonte and uses bold only for FonteEstilo.Negrito. It ignores the
 * italic, underline, strike and inverted flags.
 */
using CalmeTor.Impressora.Enumeradores;
using System;
using System.Drawing;
using CalmeTor.Impressora.Utils;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
namespace CalmeTor.Impressora.Elementos
{
    public class Texto : Elemento
    {
        private int _pontoFonte;
        private Orientacao _orientacao;
        private string _id;
        private string _ltexto;
        private bool _italico;
        private bool _underline;
        private bool _riscado;
        private bool _invertido;
        private FonteNomes _fonteNome;
        private FonteEstilo _fonteEstilo;

        public int PontoFonte { get { return _pontoFonte; } set { _pontoFonte = value; } }
        public Orientacao Orientacao { get { return _orientacao; } set { _orientacao = value; } }
        public FonteNomes FonteNome { get { return _fonteNome; } set { _fonteNome = value; } }
        public FonteEstilo FonteEstilo { get { return _fonteEstilo; } set { _fonteEstilo = value; } }
        public string Id { get { return _id; } set { _id = value; } }
        public string LTexto { get { return _ltexto; } set { _ltexto = value; } }
        public bool Italico { get { return _italico; } set { _italico = value; } }
        public bool Underline { get { return _underline; } set { _underline = value; } }
        public bool Riscado { get { return _riscado; } set { _riscado = value; } }
        public bool Invertido { get { return _invertido; } set { _invertido = value; } }


        public Texto(int x, int y, int altura, int largura, int pontofonte, Orientacao orientacao, FonteNomes fontenome, FonteEstilo fonteestilo, string id, string text, bool textoFixo = false, Dpi dpi = Dpi.Dpi203, bool italico = false, bool underline = false, bool riscado = false, bool invertido = false)
            : base(x, y, altura, largura)
        {
            PontoFonte = pontofonte;
            Orientacao = orientacao;
            FonteNome = fontenome;
            FonteEstilo = fonteestilo;
            Id = id;
            LTexto = text;
            Italico = italico;
            Underline = underline;
            Riscado = riscado;
            Invertido = invertido;
            // The largura argument is overwritten here, so the constructor never keeps a caller's
            // width.
            Largura = LarguraTexto(this);
        }

        int LarguraTexto(Texto texto)
        {
            // using disposes the font, bitmap and graphics even when measuring throws. A FonteNome
            // past the six-name table makes FormataFonte.Fonte throw IndexOutOfRangeException.
            using (Font f = new Font(FormataFonte.Fonte(texto.FonteNome), texto.PontoFonte, (FonteEstilo.Negrito == texto.FonteEstilo) ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point))
            using (Bitmap b = new Bitmap(1, 1))
            {
                b.SetResolution(200, 200);
                using (Graphics g = Graphics.FromImage(b))
                {
                    // The result is in points, matching the font size unit, and not in dots or the
                    // printer's Unidade. Convert.ToInt32 rounds half to even, e.g. 72.5 becomes 72
                    // and 73.5 becomes 74.
                    g.PageUnit = GraphicsUnit.Point;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    var tamanho = g.MeasureString(texto.LTexto, f);
                    return Convert.ToInt32(tamanho.Width);
                }
            }
        }
    }
}
