namespace CalmeTor.Impressora.Elementos
{
    public class Elemento
    {
        private int _x;
        private int _y;
        private int _altura;
        private int _largura;
        public int X { get { return _x; } set { _x = value; } }
        public int Y { get { return _y; } set { _y = value; } }
        public int Altura { get { return _altura; } set { _altura = value; } }
        public int Largura { get { return _largura; } set { _largura = value; } }

        public Elemento() { }

        public Elemento(int x, int y, int altura)
        {
            X = x;
            Y = y;
            Altura = altura;
        }

        public Elemento(int x, int y, int altura, int largura)
        {
            X = x;
            Y = y;
            Altura = altura;
            Largura = largura;
        }

        /// <summary>
        /// Moves only this element so that one edge or centre lines up with t; t is never changed
        /// and only one axis moves per call.
        /// </summary>
        public void Alinhar(Elemento t, CalmeTor.Impressora.Enumeradores.Alinhamento alinhamento)
        {
            switch (alinhamento)
            {
                case Enumeradores.Alinhamento.Baixo:
                    Y = t.Y;
                    break;

                case Enumeradores.Alinhamento.Cima:
                    // Puts this element's far Y edge on t's far Y edge, e.g. t.Y 10, t.Altura 40,
                    // Altura 15 gives Y 35.
                    int r1 = t.Y + t.Altura;
                    Y = r1 - this.Altura;
                    break;

                case Enumeradores.Alinhamento.Direita:
                    int r2 = t.X + t.Largura;
                    X = r2 - this.Largura;
                    break;

                case Enumeradores.Alinhamento.Esquerda:
                    X = t.X;
                    break;

                case Enumeradores.Alinhamento.CentroV:
                    // Integer halves round down, e.g. t.X 0, t.Largura 101, Largura 50 gives 50 -
                    // 25 = 25.
                    int r3 = t.X + (t.Largura / 2);
                    int r4 = (this.Largura / 2);
                    X = r3 - r4;
                    break;

                case Enumeradores.Alinhamento.CentroH:
                    int r5 = t.Y + (t.Altura / 2);
                    int r6 = (this.Altura / 2);
                    Y = r5 - r6;
                    break;
            }
        }
    }
}
