/*
 * Variedade is a named variety with a short Sigla and an active flag. MapVariedade stores it in
 * the Variedades table; Embalagem references it, and so does Area through MapArea.
 */
namespace CalmeTor.Data.Entidades
{
    public class Variedade
    {
        private int _variedadeId;
        private string _nome;
        private string _sigla;
        private bool _ativo;
        
        public Variedade()
        {
            
        }

        public virtual int VariedadeId
        {
            get { return _variedadeId; }
            set { _variedadeId = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual string Sigla
        {
            get { return _sigla; }
            set { _sigla = value; }
        }

        public virtual bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public override string ToString()
        {
            // Pads Sigla to five characters: Sigla "AB" gives "AB    | " followed by Nome.
            // PadRight needs a non-null Sigla.
            return Sigla.PadRight(5, ' ') + " | " + Nome;
        }
    }
}
