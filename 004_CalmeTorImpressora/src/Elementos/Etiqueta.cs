/*
 * Describes one label: width, height, margin, copy count, gap and unit. ImpressoraPpla reads
 * Margem, which it adds to each element's X, and Quantidade, the number of copies printed.
 */
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.Impressora.Elementos
{
    public class Etiqueta
    {
        private int _largura;
        private int _altura;
        private int _margem;
        private int _quantidade;
        private int _gap;
        private Unidade _unidade;

        public int Largura { get { return _largura; } set { _largura = value; } }
        public int Altura { get { return _altura; } set { _altura = value; } }
        public int Margem { get { return _margem; } set { _margem = value; } }
        public int Quantidade { get { return _quantidade; } set { _quantidade = value; } }
        public int Gap { get { return _gap; } set { _gap = value; } }
        public Unidade Unidade { get { return _unidade; } set { _unidade = value; } }

        /// <summary>
        /// Gap defaults to 3 and Unidade to Milimetros. ImpressoraPpla keeps its own unit,
        /// Polegadas by default, and does not read this one.
        /// </summary>
        public Etiqueta(int largura, int altura, int margem, int quantidade, int gap = 3, Unidade unidade = Unidade.Milimetros)
        {
            Largura = largura;
            Altura = altura;
            Margem = margem;
            Quantidade = quantidade;
            Gap = gap;
            Unidade = unidade;
        }
    }
}
