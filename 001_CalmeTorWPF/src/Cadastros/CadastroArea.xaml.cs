/*
 * Dialog that creates or edits one area for a given producer and hands the result back through
 * Area. The constructor binds the active varieties to the combo box and, when an area is passed
 * in, fills the fields from it. Salvar runs ValidarDados and then MontarDados, which writes the
 * fields into that same area object or into a new one, and closes the window. Cancelar clears Area
 * before closing, so a caller reading null knows nothing was saved.
 */
namespace CalmeTor.WPF.Cadastros
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using CalmeTor.Data.Entidades;

    /// <summary>
    /// Interaction logic for CadastroArea.xaml
    /// </summary>
    public partial class CadastroArea : Window
    {
        /// <summary>
        /// In edit mode this is the caller's own object, so MontarDados changes it in place rather
        /// than building a copy.
        /// </summary>
        private Area _area;
        private IList<Variedade> _variedades;
        private Produtor _produtor;
        private bool _isUpdate;

        #region propriedades
        public Area Area
        {
            get
            {
                return _area;
            }
            set
            {
                _area = value;
            }
        }
        public bool IsUpdate
        {
            get
            {
                return _isUpdate;
            }
            set
            {
                _isUpdate = value;
            }
        }

        public Produtor Produtor
        {
            get
            {
                return _produtor;
            }
            set
            {
                _produtor = value;
            }
        }
        #endregion

        public CadastroArea(Area area, Produtor produtor)
        {
            InitializeComponent();
            // Only varieties with Ativo set are offered, and they are bound before CarregarDados
            // runs, so SelectedItem there is looked up among these.
            _variedades = Fachada.Fachada.ObterTodasVariedades().Where(x=>x.Ativo == true).ToList();
            cbVariedade.ItemsSource = _variedades;
            _produtor = produtor;
            txtProdutor.Text = produtor.ToString();

            // A new area is made only by MontarDados on save, so closing the window without saving
            // (Cancelar or the title bar) leaves Area null.
            if (area != null)
            {
                _area = area;
                CarregarDados(_area);
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                MontarDados();
                this.Close();
            }
        }

        private bool ValidarDados()
        {
            if (txtNome.Text.Length == 0)
            {
                txtNome.Focus();
                return false;
            }

            if (cbVariedade.SelectedItem == null)
            {
                cbVariedade.Focus();
                return false;
            }

            // An empty AdabAdagro code blocks saving like the checks above, but here focus is left
            // where it was.
            if (txtAdabAdagro.Text.Length == 0)
            {                
                return false;
            }

            return true;
        }

        private void MontarDados()
        {
            if (_area == null)
            {
                _area = new Area();
            }

            // Takes the current Produtor property, which holds the constructor argument unless a
            // caller set it later.
            _area.Produtor = Produtor;
            _area.Nome = txtNome.Text;
            _area.Variedade = cbVariedade.SelectedItem as Variedade;            
            _area.AdabAdagro = txtAdabAdagro.Text;
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // After this, Area reads null once the window closes, even in edit mode, where the
            // caller's object has not been touched yet.
            _area = null;
            this.Close();
        }

        private void CarregarDados(Area area)
        {
            txtNome.Text = area.Nome;
            cbVariedade.SelectedItem = area.Variedade;
            txtAdabAdagro.Text = area.AdabAdagro;
        }
    }
}
