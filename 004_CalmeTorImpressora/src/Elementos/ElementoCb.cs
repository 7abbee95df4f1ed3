/*
 * Holds one barcode for a label: position and height from Elemento, plus orientation, symbology,
 * bar width, data text and a CodigoBarra option. Largura stays zero because the base constructor
 * used takes no width.
 */
using CalmeTor.Impressora.Enumeradores;
namespace CalmeTor.Impressora.Elementos
{
    public class ElementoCb : Elemento
    {
        private Orientacao _orientacao;
        private TipoCodigoBarra _tipoBarras;
        private int _larguraBarra;
        private string _texto;
        private CodigoBarra _cb;

        public Orientacao Orientacao { get { return _orientacao; } set { _orientacao = value; } }
        public TipoCodigoBarra TipoBarras { get { return _tipoBarras; } set { _tipoBarras = value; } }
        public string Texto { get { return _texto; } set { _texto = value; } }
        public CodigoBarra Cb { get { return _cb; } set { _cb = value; } }
        public int LarguraBarra { get { return _larguraBarra; } set { _larguraBarra = value; } }

        /// <summary>
        /// cb falls back to CodigoBarra.Desabilitado when the caller leaves it out.
        /// </summary>
        public ElementoCb(int x, int y, int altura, Orientacao orientacao, TipoCodigoBarra tipoBarras, int larguraBarra, string texto, CodigoBarra cb = CodigoBarra.Desabilitado)
            : base(x, y, altura)
        {
            Orientacao = orientacao;
            TipoBarras = tipoBarras;
            LarguraBarra = larguraBarra;
            Texto = texto;
            Cb = cb;
        }
    }
}
