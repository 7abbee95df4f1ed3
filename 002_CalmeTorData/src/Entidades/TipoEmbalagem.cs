/*
 * TipoEmbalagem is the packaging type that Embalagem references, with a Nome, an active flag and
 * PermiteCaixaCumbuca. That flag sits beside Embalagem.IsCaixaCumbuca, and this class does no
 * check between the two.
 */
namespace CalmeTor.Data.Entidades
{
    public class TipoEmbalagem
    {
        private int _tipoEmbalagemId;
        private string _nome;
        private bool _ativo;
        private bool _permiteCaixaCumbuca;

        public TipoEmbalagem()
        {
            
        }

        public virtual int TipoEmbalagemId
        {
            get { return _tipoEmbalagemId; }
            set { _tipoEmbalagemId = value; }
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

        public virtual bool PermiteCaixaCumbuca
        {
            get { return _permiteCaixaCumbuca; }
            set { _permiteCaixaCumbuca = value; }
        }

        public override string ToString()
        {
            // Returns Nome as it is, null included.
            return Nome;
        }
    }
}
