/*
 * Embalagem gathers what identifies a packaging: its name, EAN and SSCC codes, Peso, Variedade and
 * TipoEmbalagem. Its flags pick which label targets apply, and it holds integer margin and font
 * settings for the Europe labels. Its four lists are the Embalagem side of the many-to-many links
 * that MapCaixa, MapCalibre, MapCor and MapSacola set up through the EmbalagemCaixa,
 * EmbalagemCalibre, EmbalagemCor and EmbalagemSacola tables. Members are virtual so NHibernate can
 * proxy them for lazy loading.
 */
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    /// <summary>
    /// A packaging definition, with its label settings for the USA, Europe and Pridatro targets and the
    /// boxes, sizes, colours and bags it can use.
    /// </summary>
    public class Embalagem
    {
        private int _embalagemId;
        private string _nome;
        /// <summary>
        /// EAN and SSCC are held as strings, so any leading zeros are kept and no numeric range
        /// applies.
        /// </summary>
        private string _ean;
        private string _sscc;
        private int _peso;
        private Variedade _variedade;
        private TipoEmbalagem _tipoEmbalagem;
        /// <summary>
        /// Set per packaging. TipoEmbalagem.PermiteCaixaCumbuca is a separate flag on the type, and
        /// nothing in this class checks the two against each other.
        /// </summary>
        private bool _isCaixaCumbuca;
        /// <summary>
        /// Usa and Europa are independent flags, so a packaging may be marked for both targets, for
        /// one, or for neither.
        /// </summary>
        private bool _usa;
        private bool _europa;
        private bool _ativo;        
        /// <summary>
        /// Plain integers with no range check here; MargemEtqEuropaPplb is a second margin, kept
        /// apart from MargemEtqEuropa.
        /// </summary>
        private int _margemEtqEuropa;
        private int _fonteEtqEuropa;
        private int _margemEtqEuropaPplb;
        /// <summary>
        /// EmbalagemPridatro marks the packaging for the Pridatro target. DescricaoPridatro and
        /// EanPridatro hold its own description and EAN text for that target, separate from Nome
        /// and Ean.
        /// </summary>
        private bool _embalagemPridatro;
        private string _descricaoPridatro;
        private string _eanPridatro;

        private IList<Caixa> _caixas;
        private IList<Calibre> _calibres;
        private IList<Cor> _cores;
        private IList<Sacola> _sacolas;

        /// <summary>
        /// All four lists start empty rather than null on a new instance, so callers can Add to
        /// them without a null check until a setter assigns something else.
        /// </summary>
        public Embalagem()
        {
            _caixas = new List<Caixa>();
            _calibres = new List<Calibre>();
            _cores = new List<Cor>();
            _sacolas = new List<Sacola>();
        }

        public virtual int MargemEtqEuropaPplb
        {
            get { return _margemEtqEuropaPplb; }
            set { _margemEtqEuropaPplb = value; }
        }

        public virtual bool EmbalagemPridatro
        {
            get { return _embalagemPridatro; }
            set { _embalagemPridatro = value; }
        }

        public virtual string DescricaoPridatro
        {
            get { return _descricaoPridatro; }
            set { _descricaoPridatro = value; }
        }

        public virtual string EanPridatro
        {
            get { return _eanPridatro; }
            set { _eanPridatro = value; }
        }

        public virtual int MargemEtqEuropa
        {
            get { return _margemEtqEuropa; }
            set { _margemEtqEuropa = value; }
        }

        public virtual int FonteEtqEuropa
        {
            get { return _fonteEtqEuropa; }
            set { _fonteEtqEuropa = value; }
        }

        public virtual bool Usa
        {
            get { return _usa; }
            set { _usa = value; }
        }

        public virtual bool Europa
        {
            get { return _europa; }
            set { _europa = value; }
        }

        public virtual IList<Caixa> Caixas
        {
            get { return _caixas; }
            set { _caixas = value; }
        }

        public virtual IList<Calibre> Calibres
        {
            get { return _calibres; }
            set { _calibres = value; }
        }

        public virtual IList<Cor> Cores
        {
            get { return _cores; }
            set { _cores = value; }
        }

        public virtual IList<Sacola> Sacolas
        {
            get { return _sacolas; }
            set { _sacolas = value; }
        }

        public virtual int EmbalagemId
        {
            get { return _embalagemId; }
            set { _embalagemId = value; }
        }

        public virtual Variedade Variedade
        {
            get { return _variedade; }
            set { _variedade = value; }
        }

        public virtual TipoEmbalagem TipoEmbalagem
        {
            get { return _tipoEmbalagem; }
            set { _tipoEmbalagem = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual string Ean
        {
            get { return _ean; }
            set { _ean = value; }
        }

        public virtual string Sscc
        {
            get { return _sscc; }
            set { _sscc = value; }
        }

        public virtual int Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }

        public virtual bool IsCaixaCumbuca
        {
            get { return _isCaixaCumbuca; }
            set { _isCaixaCumbuca = value; }
        }

        public virtual bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public override string ToString()
        {
            // Returns Nome unchanged; a null Nome yields null rather than an empty string.
            return Nome;
        }
    }
}
