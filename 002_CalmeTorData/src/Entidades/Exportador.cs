/*
 * Exportador holds an exporter's numeric Codigo, Sigla, Nome and active flag, plus its list of
 * Produtor entries. MapProdutor maps the other side, a reference from each Produtor to its
 * Exportador.
 */
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    public class Exportador
    {
        private int _exportadorId;
        private int _codigo;
        private string _nome;
        private string _sigla;
        private bool _ativo;

        private IList<Produtor> _produtores;

        public Exportador()
        {
            // Empty on a new instance, so Produtores is not null until a setter assigns null.
            _produtores = new List<Produtor>();
        }

        public virtual int ExportadorId
        {
            get { return _exportadorId; }
            set { _exportadorId = value; }
        }

        public virtual int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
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

        public virtual IList<Produtor> Produtores
        {
            get { return _produtores; }
            set { _produtores = value; }
        }

        public override string ToString()
        {
            // Pads Codigo with zeros to three digits: Codigo 7, Sigla "AB" and Nome "X" give "007
            // | AB | X", while Codigo 1234 stays "1234". A null Sigla or Nome prints as empty
            // text.
            return Codigo.ToString().PadLeft(3,'0') + " | " + Sigla + " | " + Nome;
        }
    }
}
