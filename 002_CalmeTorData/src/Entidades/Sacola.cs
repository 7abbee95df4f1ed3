/*
 * Sacola is a bag type with Nome, Sigla, the DescricaoEtiquetaUsa text and an active flag. It is
 * linked many-to-many to Embalagem through the EmbalagemSacola table that MapSacola sets up.
 */
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    public class Sacola
    {
        private int _sacolaId;
        private string _nome;
        private string _sigla;
        private string _descricaoEtiquetaUsa;
        private bool _ativo;

        private IList<Embalagem> _embalagens;

        public virtual string DescricaoEtiquetaUsa
        {
            get { return _descricaoEtiquetaUsa; }
            set { _descricaoEtiquetaUsa = value; }
        }

        public virtual IList<Embalagem> Embalagens
        {
            get { return _embalagens; }
            set { _embalagens = value; }
        }

        public Sacola()
        {
            // Starts empty so Embalagens is not null on a new instance.
            _embalagens = new List<Embalagem>();
        }

        public virtual int SacolaId
        {
            get { return _sacolaId; }
            set { _sacolaId = value; }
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
            // Uses the same layout as Calibre.ToString: Sigla padded to three characters, then " |
            // " and Nome. PadRight needs a non-null Sigla, but MapSacola does not require that
            // column to be filled.
            return Sigla.PadRight(3, ' ') + " | " + Nome;
        }
    }
}
