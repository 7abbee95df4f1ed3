/*
 * Describes a line element by position, size and a CharMode letter ('N' unless given). The
 * constructor takes width before height.
 */
using CalmeTor.Impressora.Elementos;

namespace CalmeTor.Impressora.Elementos
{
    public class Linha : Elemento
    {
        private char _charMode;

        public char CharMode { get { return _charMode; } set { _charMode = value; } }

        public Linha(int x, int y, int largura, int altura, char charMode = 'N') : base(x, y, altura, largura)
        {
            CharMode = charMode;
        }
    }
}
