/*
 * Edits the description and number of one GGN record tied to a producer. The constructor shows the
 * producer and, when given an existing GGN, fills the text boxes from it. Salvar validates both
 * fields, copies them and the producer into that GGN or a new one, and closes the window. Cancelar
 * sets the GGN to null and closes. The outcome is left in the Ggn property.
 */
using System.Collections.Generic;
using System.Windows;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interaction logic for CadastroGgn.xaml
    /// </summary>
    public partial class CadastroGgn : Window
    {
        #region Atributos Privados

        /// <summary>
        /// The record being edited: it is set by the constructor, created or filled by MontarDados,
        /// and cleared by Cancelar.
        /// </summary>
        private Ggn _ggn;
        private IList<Variedade> _variedades;
        private Produtor _produtor;
        private bool _isUpdate;

        #endregion

        #region Atributos Públicos

        public Ggn Ggn
        {
            get { return _ggn; }
            set { _ggn = value; }
        }
        public bool IsUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }

        public Produtor Produtor
        {
            get { return _produtor; }
            set { _produtor = value; }
        }

        #endregion

        #region Construtor
        
        public CadastroGgn(Ggn ggn, Produtor produtor)
        {
            InitializeComponent();
            _variedades = Fachada.Fachada.ObterTodasVariedades();
            _produtor = produtor;
            txtProdutor.Text = produtor.ToString();
            // A new GGN is made only by MontarDados on save, so closing the window without saving
            // (Cancelar or the title bar) leaves Ggn null.
            if (ggn != null)
            {
                _ggn = ggn;
                CarregarDados(_ggn);
            }
        }

        #endregion

        #region Métodos Privados

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // If validation fails the window stays open and shows no message, so the user can
            // correct the field.
            if (ValidarDados())
            {
                MontarDados();
                Close();
            }
        }
        private bool ValidarDados()
        {
            if (txtDescricao.Text.Length == 0)
            {
                txtDescricao.Focus();
                return false;
            }
            // An empty number rejects the save without moving focus, unlike the description check
            // above it.
            if (txtGgn.Text.Length == 0)
            {
                return false;
            }
            return true;
        }
        private void MontarDados()
        {
            // When editing, the instance passed to the constructor is changed in place rather than
            // copied.
            if (_ggn == null)
            {
                _ggn = new Ggn();
            }
            // Uses the Produtor property, which may have been reassigned after construction.
            _ggn.Produtor = Produtor;
            _ggn.Descricao = txtDescricao.Text;
            _ggn.Numero = txtGgn.Text;
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Even an existing GGN is replaced by null here, although MontarDados never ran, so
            // its fields are unchanged.
            _ggn = null;
            Close();
        }
        private void CarregarDados(Ggn ggn)
        {
            txtDescricao.Text = ggn.Descricao;
            txtGgn.Text = ggn.Numero;
        }
                              
        #endregion
    }
}
