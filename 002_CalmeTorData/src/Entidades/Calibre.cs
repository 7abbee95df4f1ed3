/*
 * Calibre is a size grade with a full name, a short Sigla, a USA code, a pallet number and an
 * active flag. It is linked many-to-many to the Embalagem packaging definitions that may use it.
 * Its members are virtual so NHibernate, through MapCalibre, can build lazy-loading proxies for
 * it.
 */
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    public class Calibre
    {
        private int _calibreId;
        private string _nome;
        private string _sigla;
        private string _siglaUsa;
        private string _numeroPallet;
        private bool _ativo;

        private IList<Embalagem> _embalagens;

        public virtual IList<Embalagem> Embalagens
        {
            get { return _embalagens; }
            set { _embalagens = value; }
        }

        public Calibre()
        {
            // Starts empty so a new Calibre can take Embalagem entries at once; the setter
            // replaces the whole list.
            _embalagens = new List<Embalagem>();
        }

        public virtual string SiglaUsa
        {
            get { return _siglaUsa; }
            set { _siglaUsa = value; }
        }

        public virtual int CalibreId
        {
            get { return _calibreId; }
            set { _calibreId = value; }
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

        public virtual string NumeroPallet
        {
            get { return _numeroPallet; }
            set { _numeroPallet = value; }
        }

        public virtual bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public override string ToString()
        {
            // Pads Sigla to three characters so rows line up: Sigla "A" with Nome "Small" gives "A
            // | Small", and longer codes are not cut. PadRight needs a non-null Sigla, which
            // MapCalibre also requires of the column.
            return Sigla.PadRight(3, ' ') + " | " + Nome;
        }
    }
}
