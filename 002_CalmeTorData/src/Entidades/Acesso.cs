/*
 * Holds one access entry: an integer key, a free-text description, a number stored as a string,
 * and the Usuario it belongs to. Each value sits in a private field behind a virtual get/set
 * property with no checks. Virtual members let a runtime subclass, such as an NHibernate proxy,
 * override them.
 */
using System;

namespace CalmeTor.Data.Entidades
{
    public class Acesso
    {
        #region Declarações

        private int _acessoId;
        private Usuario _usuario;
        private String _descricao;
        /// <summary>
        /// Numero is a string, so leading zeros and non-digit characters are kept exactly as
        /// assigned.
        /// </summary>
        private String _numero;

        #endregion

        #region Construtores

        public Acesso() { }

        #endregion

        #region Propriedades

        public virtual int AcessoId
        {
            get { return _acessoId; }
            set { _acessoId = value; }
        }

        public virtual String Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public virtual String Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public virtual Usuario Usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }

        #endregion

        #region Metodos

        #endregion
    }
}
