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
        /// Moves only this element so that one edge or centre lines up with referencia (never changed)
        /// and only one axis moves per call.
        /// </summary>
        public void Alinhar(Elemento referencia, CalmeTor.Impressora.Enumeradores.Alinhamento alinhamento)
        {
            switch (alinhamento)
            {
                case Enumeradores.Alinhamento.Baixo:
                    Y = referencia.Y;
                    break;

                case Enumeradores.Alinhamento.Cima:
                    // Puts this element's far Y edge on referencia's, e.g. referencia.Y 10 and .Altura 40,
                    // Altura 15 gives Y 35.
                    int bordaY = referencia.Y + referencia.Altura;
                    Y = bordaY - this.Altura;
                    break;

                case Enumeradores.Alinhamento.Direita:
                    int bordaX = referencia.X + referencia.Largura;
                    X = bordaX - this.Largura;
                    break;

                case Enumeradores.Alinhamento.Esquerda:
                    X = referencia.X;
                    break;

                case Enumeradores.Alinhamento.CentroV:
                    // Integer halves round down, e.g. referencia.X 0 and .Largura 101, Largura 50 gives 50 -
                    // 25 = 25.
                    int centroX = referencia.X + (referencia.Largura / 2);
                    int metadeLargura = (this.Largura / 2);
                    X = centroX - metadeLargura;
                    break;

                case Enumeradores.Alinhamento.CentroH:
                    int centroY = referencia.Y + (referencia.Altura / 2);
                    int metadeAltura = (this.Altura / 2);
                    Y = centroY - metadeAltura;
                    break;
            }
        }
    }
}
