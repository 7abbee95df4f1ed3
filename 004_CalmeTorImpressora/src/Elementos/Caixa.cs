/*
 * A rectangle element for the printer. It takes position and size from Elemento and adds
 * horizontal and vertical line thickness, a fill flag and a char mode, which
 * ImpressoraPpla.ImprimirCaixa passes to A_Draw_Box.
 */
namespace CalmeTor.Impressora.Elementos
{
    public class Caixa : Elemento
    {
        private int _espessuraHorizontal;
        private int _espessuraVertical;
        private bool _preenchida;
        private char _charMode;

        public int EspessuraHorizontal { get { return _espessuraHorizontal; } set { _espessuraHorizontal = value; } }
        public int EspessuraVertical { get { return _espessuraVertical; } set { _espessuraVertical = value; } }
        public bool Preenchida { get { return _preenchida; } set { _preenchida = value; } }
        public char CharMode { get { return _charMode; } set { _charMode = value; } }

        /// <summary>
        /// Like Linha, largura comes before altura, the reverse of the base constructor.
        /// </summary>
        public Caixa(int x, int y, int largura, int altura, int espessuraHorizontal, int espessuraVertical, bool preenchida = false, char charMode = 'N')
            : base(x, y, altura, largura)
        {
            // Caixa(10, 20, 100, 50, 2, 2) calls base(10, 20, 50, 100). By default the box is
            // unfilled, with char mode 'N'.
            EspessuraHorizontal = espessuraHorizontal;
            EspessuraVertical = espessuraVertical;
            Preenchida = preenchida;
            CharMode = charMode;
        }
    }
}
