/*
 * Ggn pairs a Numero and a Descricao with the Produtor it belongs to. MapGgn stores it in the Ggns
 * table, and MapProdutor cascades saves, updates and deletes from a Produtor down to its Ggns.
 */
namespace CalmeTor.Data.Entidades
{
    public class Ggn
    {
        private int _ggnId;
        private string _numero;
        private string _descricao;

        private Produtor _produtor;

        public Ggn()
        {
        }

        public virtual int GgnId
        {
            get { return _ggnId; }
            set { _ggnId = value; }
        }
        public virtual string Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        
        public virtual Produtor Produtor
        {
            get { return _produtor; }
            set { _produtor = value; }
        }

        public override string ToString()
        {
            // Joins Numero and Descricao with seven spaces and a bar. Null parts print as empty
            // text, so this never throws.
            return Numero + "       | " +  Descricao;
        }
    }
}
