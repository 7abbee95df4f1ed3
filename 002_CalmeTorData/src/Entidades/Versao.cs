/*
 * Holds a version record: a key plus an integer Numero that is kept separate from it, both as
 * virtual properties. Reading Numero never touches VersaoId.
 */
namespace CalmeTor.Data.Entidades
{
    public class Versao
    {
        #region Declarações

        private int _versaoId;
        private int _numero;

        #endregion

        #region Construtores

        public Versao() { }
        #endregion

        #region Propriedades

        public virtual int Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public virtual int VersaoId
        {
            get { return _versaoId; }
            set { _versaoId = value; }
        }

        #endregion

        #region Metodos

        #endregion
    }
}
