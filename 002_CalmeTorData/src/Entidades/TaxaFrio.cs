/*
 * Holds one named cold-storage rate: a start time, an end time and a decimal value. The class only
 * stores these values through virtual properties and never compares the times or checks the value.
 */
using System;

namespace CalmeTor.Data.Entidades
{
    public class TaxaFrio
    {
        #region Declarações

        private int _taxaFrioId;
        private String _nome;
        /// <summary>
        /// Unset times are DateTime.MinValue, and nothing here requires HoraInicial to come before
        /// HoraFinal.
        /// </summary>
        private DateTime _horaInicial;
        private DateTime _horaFinal;
        /// <summary>
        /// Valor is decimal, so amounts keep exact base-10 fractions with no binary rounding.
        /// </summary>
        private decimal _valor;
        
        #endregion

        #region Construtores

        public TaxaFrio() { }

        #endregion

        #region Propriedades

        public virtual int TaxaFrioId
        {
            get { return _taxaFrioId; }
            set { _taxaFrioId = value; }
        }

        public virtual String Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        
        public virtual DateTime HoraInicial
        {
            get { return _horaInicial; }
            set { _horaInicial = value; }
        }

        public virtual DateTime HoraFinal
        {
            get { return _horaFinal; }
            set { _horaFinal = value; }
        }

        public virtual decimal Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }
        
        #endregion

        #region Metodos

        #endregion
    }
}
