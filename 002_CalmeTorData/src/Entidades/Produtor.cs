/*
 * Describes a producer: a key, an integer code, the producer and farm names, an active flag, the
 * Exportador it belongs to, and its Area and Ggn collections. The constructor creates both lists,
 * so a new object can take items at once. ToString builds a one-line label from the code and both
 * names.
 */
using System;
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    public class Produtor
    {
        #region Declarações

        private int _produtorId;
        private int _codigo;
        private String _nome;
        private String _nomeFazenda;
        private Boolean _ativo;
        private Exportador _exportador;        
        /// <summary>
        /// Both collections are replaced whole through their setters, so assigning null here makes
        /// later Add calls fail.
        /// </summary>
        private IList<Area> _areas;
        private IList<Ggn> _ggns;

        #endregion

        #region Propriedades

        public virtual int ProdutorId { get { return _produtorId; } set { _produtorId = value; } }
        public virtual int Codigo { get { return _codigo; } set { _codigo = value; } }
        public virtual String Nome { get { return _nome; } set { _nome = value; } }
        public virtual String NomeFazenda { get { return _nomeFazenda; } set { _nomeFazenda = value; } }
        public virtual Boolean Ativo { get { return _ativo; } set { _ativo = value; } }
        public virtual Exportador Exportador { get { return _exportador; } set { _exportador = value; } }
        public virtual IList<Area> Areas { get { return _areas; } set { _areas = value; } }
        public virtual IList<Ggn> Ggns { get { return _ggns; } set { _ggns = value; } }
        #endregion

        #region Construtores

        /// <summary>
        /// Starting with empty List instances keeps Areas and Ggns non-null until a caller replaces
        /// them.
        /// </summary>
        public Produtor()
        {
            _areas = new List<Area>();
            _ggns = new List<Ggn>();
        }

        #endregion

        #region Metodos

        public override String ToString()
        {
            // The code is padded to three digits: Codigo 7 with Nome "A" and NomeFazenda "B" gives
            // "007 | A | B". A code of 1234 is not cut, and a null name prints as empty text.
            return Codigo.ToString().PadLeft(3, '0') + " | " + Nome + " | " + NomeFazenda;
        }

        #endregion
    }
}
