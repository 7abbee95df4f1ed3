/*
 * Lcode is a named code with an active flag that Importador references through MapImportador. It
 * has no ToString override, so it prints as its type name.
 */
namespace CalmeTor.Data.Entidades
{
    public class Lcode
    {
        private int _lcodeId;
        private string _nome;
        private bool _ativo;

        public virtual int LcodeId
        {
            get { return _lcodeId; }
            set { _lcodeId = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }
    }
}
