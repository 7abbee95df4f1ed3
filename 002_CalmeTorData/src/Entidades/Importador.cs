/*
 * Holds one Importador record: a key, a separate integer Codigo, a name and Sigla, an optional
 * Lcode reference, an active flag and four independent boolean options. Every member is a virtual
 * property over a private field, and nothing here ties one flag to another. ToString shows the
 * importer by name.
 */
using System;

namespace CalmeTor.Data.Entidades
{
    public class Importador
    {
        #region Declarações
        private int _importadorId;
		/// <summary>
		/// Codigo is kept apart from ImportadorId, so changing it does not change the entity's
		/// identity.
		/// </summary>
		private int _codigo;
        /// <summary>
        /// The four option flags start false on a new object until they are set.
        /// </summary>
        private bool _ggnCaixa;
		private string _nome;
        private string _sigla;
        private Boolean _etiquetaOharu;
        private Boolean _ggnCumbuca;
        private Boolean _etiquetaEuropa;
        private Lcode _lcode;
		/// <summary>
		/// A new Importador starts with Ativo false, because that is the C# default for bool.
		/// </summary>
		private bool _ativo;

        #region Propriedades
        public virtual int ImportadorId { get { return _importadorId; } set { _importadorId = value; } }
        public virtual int Codigo { get { return _codigo; } set { _codigo = value; } }
        public virtual bool GgnCaixa { get { return _ggnCaixa; } set { _ggnCaixa = value; } }
        public virtual string Nome { get { return _nome; } set { _nome = value; } }
        public virtual string Sigla { get { return _sigla; } set { _sigla = value; } }
        public virtual Boolean EtiquetaOharu { get { return _etiquetaOharu; } set { _etiquetaOharu = value; } }
        public virtual Boolean GgnCumbuca { get { return _ggnCumbuca; } set { _ggnCumbuca = value; } }  
        public virtual Boolean EtiquetaEuropa { get { return _etiquetaEuropa; } set { _etiquetaEuropa = value; } }
        public virtual Lcode Lcode { get { return _lcode; } set { _lcode = value; } }
        public virtual bool Ativo { get { return _ativo; } set { _ativo = value; } }

        #endregion

        #endregion

        #region Metodos

        /// <summary>
        /// Returns only Nome, so it gives null while no name is set.
        /// </summary>
        public override String ToString()
        {
            return Nome;
		}

        #endregion

    }
}
