/*
 * Produto describes one product by its Nome, an integer Peso, and plain strings for Variedade,
 * Calibre, Caixa, Cor and Sacola. Embalagem links to Variedade, Calibre, Caixa, Cor and Sacola
 * entities, but these fields are text and not references, so a change to one of those entities is
 * not reflected in a Produto.
 */
namespace CalmeTor.Data.Entidades
{
    public class Produto
    {
        private int _produtoId;
        private string _nome;
        private int _peso;
        /// <summary>
        /// Holds text, not a Variedade entity; any match against Variedade.Nome or Sigla has to be
        /// made by the caller.
        /// </summary>
        private string _variedade;
        private string _calibre;

        private string _caixa;
        private string _cor;
        private string _sacola;

        public virtual int ProdutoId
        {
            get { return _produtoId; }
            set { _produtoId = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual int Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }

        public virtual string Calibre
        {
            get { return _calibre; }
            set { _calibre = value; }
        }

        public virtual string Variedade
        {
            get { return _variedade; }
            set { _variedade = value; }
        }

        public virtual string Caixa
        {
            get { return _caixa; }
            set { _caixa = value; }
        }

        public virtual string Cor
        {
            get { return _cor; }
            set { _cor = value; }
        }

        public virtual string Sacola
        {
            get { return _sacola; }
            set { _sacola = value; }
        }        
    }
}
