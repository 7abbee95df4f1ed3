/*
 * A window for browsing, inserting, updating and deleting Calibre records through the
 * Fachada.Fachada static calls. On load it lists every record into dgCalibres and enters Browser
 * mode. There, each grid selection sets CalibreSelecionado and copies it into the fields. Novo and
 * Alterar switch to Insert or Update, which lock the grid and unlock the fields. Salvar validates,
 * builds a fresh Calibre from the fields, calls insert or update, relists and returns to Browser.
 * The _isUpdate flag set by EstadoTela is what Salvar later reads to choose between insert and
 * update.
 */
using System;
using System.Windows;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Data.Entidades;
using System.Collections.Generic;
using CalmeTor.Fachada;
using System.Windows.Controls;
using System.Windows.Input;

namespace CalmeTor.WPF
{
    /// <summary>
    /// Interaction logic for CadastroCalibre.xaml
    /// </summary>
    public partial class CadastroCalibre : Window
    {
        /// <summary>
        /// True only while EstadoTela is in Update; every other state resets it, so Salvar inserts
        /// unless Alterar came first.
        /// </summary>
        private bool _isUpdate;
        private IList<Calibre> _calibres;
        /// <summary>
        /// Working object sent to the facade; MontarDados replaces it on every save, so the
        /// constructor's instance is never sent.
        /// </summary>
        private Calibre _calibre;
        /// <summary>
        /// Either the row last picked in the grid or the record returned by the last insert or
        /// update; Browser mode reselects it and delete acts on it.
        /// </summary>
        private Calibre _calibreSelecionado;

        public Calibre CalibreSelecionado
        {
            get { return this._calibreSelecionado; }
            set { this._calibreSelecionado = value; }
        }

        public CadastroCalibre()
        {
            this.InitializeComponent();
            this._calibre = new Calibre();
        }

        #region Eventos de Tela
        /// <summary>
        /// Each mode first sets the button set through EstadoCrud, then the grid and field
        /// editability; txtCodigo stays read-only in every mode.
        /// </summary>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    this.EstadoCrud(estado);
                    // The grid is enabled before its selection is set, because
                    // dgCalibres_SelectionChanged ignores changes while the grid is disabled.
                    this.dgCalibres.IsEnabled = true;
                    this.txtCodigo.IsReadOnly = true;
                    this.txtDescricao.IsReadOnly = true;
                    this.txtSigla.IsReadOnly = true;
                    this.txtSiglaUsa.IsReadOnly = true;
                    
                    this.cbxAtivo.IsEnabled = false;
                    if (CalibreSelecionado != null)
                    {
                        // After a save this is the returned record, so its id picks the same
                        // record again out of the freshly loaded list.
                        this.dgCalibres.SelectedValue = CalibreSelecionado.CalibreId;
                    }
                    else
                    {
                        // With nothing chosen the first row is selected, which raises
                        // SelectionChanged on the now-enabled grid and fills the fields.
                        this.dgCalibres.SelectedIndex = 0;
                    }
                    this.dgCalibres.Focus();
                    this._isUpdate = false;
                    break;
                case State.Insert:
                    this.EstadoCrud(estado);
                    // Disabling the grid keeps selection changes, including the one from relisting
                    // during a save, from overwriting the fields being edited.
                    this.dgCalibres.IsEnabled = false;
                    this.txtCodigo.IsReadOnly = true;
                    this.txtDescricao.IsReadOnly = false;
                    this.txtSigla.IsReadOnly = false;
                    this.txtSiglaUsa.IsReadOnly = false;
                    this.cbxAtivo.IsEnabled = true;

                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    txtSiglaUsa.Text = "";
                    this.txtDescricao.Focus();
                    this._isUpdate = false;
                    break;
                case State.Update:
                    this.EstadoCrud(estado);
                    this.dgCalibres.IsEnabled = false;
                    this.txtCodigo.IsReadOnly = true;
                    this.txtDescricao.IsReadOnly = false;
                    this.txtSigla.IsReadOnly = false;
                    this.txtSiglaUsa.IsReadOnly = false;
                    this.cbxAtivo.IsEnabled = true;
                    this.txtDescricao.Focus();
                    this._isUpdate = true;
                    break;
                // Delete is not a lasting mode: it blanks the text boxes and then recurses into
                // Browser, which sets the buttons and reselects.
                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    txtSiglaUsa.Text = "";

                    this.EstadoTela(State.Browser);
                    this._isUpdate = false;
                    break;
                default:
                    break;
            }
        }

        private void EstadoCrud(State estado)
        {
            // Every state except Browser counts as editing: the Novo/Alterar/Fechar/Excluir
            // buttons collapse and Salvar/Cancelar appear, and Browser does the reverse.
            bool editmode = !estado.Equals(State.Browser);
            this.btnNovo.Visibility = editmode ? Visibility.Collapsed : Visibility.Visible;
            this.btnAlterar.Visibility = editmode ? Visibility.Collapsed : Visibility.Visible;
            this.btnFechar.Visibility = editmode ? Visibility.Collapsed : Visibility.Visible;
            this.btnExcluir.Visibility = editmode ? Visibility.Collapsed : Visibility.Visible;
            this.btnSalvar.Visibility = editmode ? Visibility.Visible : Visibility.Collapsed;
            this.btnCancelar.Visibility = editmode ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Insert);
        }

        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            this.Alterar();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // On failed validation nothing is sent and the window stays in its edit mode, with
            // focus on the description.
            if (this.ValidarDados())
            {
                this.MontarDados();
                if (this._isUpdate)
                {
                    // The returned record becomes the selection, so the Browser switch below
                    // reselects it in the reloaded grid.
                    this._calibreSelecionado = Fachada.Fachada.AtualizarCalibre(this._calibre);
                }
                else
                {
                    this._calibreSelecionado = Fachada.Fachada.InserirCalibre(this._calibre);
                }
                // The grid is still disabled here, so the SelectionChanged from the new
                // ItemsSource is ignored and the selection set just above survives.
                this.ListarCalibres();
                this.EstadoTela(State.Browser);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Browser);
            // The same grade is reselected without a SelectionChanged, so its stored values are
            // reloaded over the blank or edited fields.
            this.CarregarDados();
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (CalibreSelecionado == null)
            {
                MessageBox.Show("Selecione um Calibre", "Calibre");
                return;
            }

            // Yes is the default button, so Enter confirms the deletion.
            if (MessageBox.Show("Deseja excluir esse Calibre?", "Calibre", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirCalibre(CalibreSelecionado);
                // The list is reloaded before the Delete state, so Browser's reselect runs against
                // rows that no longer include the deleted record.
                this.ListarCalibres();
                this.EstadoTela(State.Delete);
            }
        }

        private void ListarCalibres()
        {
            // The grid's source is replaced wholesale; restoring the selection is left to the
            // following EstadoTela call.
            this._calibres = Fachada.Fachada.ObterTodosCalibres();
            this.dgCalibres.ItemsSource = this._calibres;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CarregarDados()
        {
            // With no selection the fields are left as they are rather than cleared.
            if (this._calibreSelecionado != null)
            {
                this.txtCodigo.Text = this._calibreSelecionado.CalibreId.ToString();
                this.txtDescricao.Text = this._calibreSelecionado.Nome;
                this.txtSigla.Text = this._calibreSelecionado.Sigla;
                this.txtSiglaUsa.Text = this._calibreSelecionado.SiglaUsa;
                this.txtNumeroPallet.Text = this._calibreSelecionado.NumeroPallet;

                this.cbxAtivo.IsChecked = this._calibreSelecionado.Ativo;
            }
        }

        private void MontarDados()
        {
            // Each save starts from a new grade, so an insert sends id 0 and no Embalagens; only
            // an update with a selection carries the existing id and Embalagens.
            this._calibre = new Calibre();
            if (this._isUpdate)
            {
                if (this._calibreSelecionado != null)
                {
                    this._calibre.CalibreId = this._calibreSelecionado.CalibreId;
                    this._calibre.Embalagens = this._calibreSelecionado.Embalagens;
                }
            }
            this._calibre.Nome = txtDescricao.Text;
            this._calibre.Sigla = txtSigla.Text;
            // Relies on the check box holding true or false; a null IsChecked would make .Value
            // throw.
            this._calibre.Ativo = cbxAtivo.IsChecked.Value;
            this._calibre.SiglaUsa = txtSiglaUsa.Text;
            this._calibre.NumeroPallet = txtNumeroPallet.Text;
        }

        private void Alterar()
        {
            // Shared by the Alterar button and a grid double-click; without a selection it only
            // shows a message and stays in Browser.
            if (this._calibreSelecionado == null)
            {
                MessageBox.Show("Selecinone um Calibre", "Calibre");
                return;
            }
            this.EstadoTela(State.Update);
        }
        
        #endregion


        #region Eventos de Componentes

        private void dgCalibres_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only Browser mode enables the grid, so only there does a selection change replace
            // CalibreSelecionado and reload the fields.
            if (this.dgCalibres.IsEnabled)
            {
                this.CalibreSelecionado = this.dgCalibres.SelectedItem as Calibre;
                this.CarregarDados();
            }
        }

        private void dgCalibres_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Alterar();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is loaded first so that Browser mode has rows to select, by id or by index
            // 0.
            this.ListarCalibres();
            this.EstadoTela(State.Browser);
        }

        #endregion

        private bool ValidarDados()
        {
            // The description is the only required field; whitespace-only text passes this check.
            if (string.IsNullOrEmpty(this.txtDescricao.Text))
            {
                this.txtDescricao.Focus();
                return false;
            }

            return true;
        }
    }
}
