/*
 * Describes one named area that links a Produtor to a Variedade and carries an AdabAdagro text
 * value. The properties are plain virtual wrappers over private fields, and ToString prints the
 * area by its name.
 */
using System;

namespace CalmeTor.Data.Entidades
{
    public class Area
    {
        #region Declarações

        private int _areaId;
        private String _nome;
        private String _adabAdagro;
        private Produtor _produtor;
        private Variedade _variedade;

        #endregion

        #region Construtores

        public Area() { }

        #endregion

        #region Propriedades

        public virtual int AreaId
        {
            get { return _areaId; }
            set { _areaId = value; }
        }

        public virtual String Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual String AdabAdagro
        {
            get { return _adabAdagro; }
            set { _adabAdagro = value; }
        }

        public virtual Variedade Variedade
        {
            get { return _variedade; }
            set { _variedade = value; }
        }

        public virtual Produtor Produtor
        {
            get { return _produtor; }
            set { _produtor = value; }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Returns Nome unchanged, so an area with no name set gives null rather than an empty
        /// string.
        /// </summary>
        public override String ToString()
        {
            return Nome;
        }

        #endregion
    }
}
