/*
 * Maintains Sacola records through static Fachada.Fachada calls. It lists every record in
 * dgSacolas, shows the selected one in the text fields, and inserts, updates or deletes it.
 * EstadoTela moves the form between the Browser, Insert, Update and Delete states. Each state sets
 * the field locks, the grid's enabled flag, the button visibility (through EstadoCrud) and
 * _isUpdate, which btnSalvar_Click reads to choose between update and insert. SacolaSelecionada is
 * the shared current record: grid selection sets it only while the grid is enabled, a save
 * replaces it with the record the facade returns, and Browser state reselects it by id.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace CalmeTor.WPF.Cadastros
{
    public partial class CadastroSacola : Window
    {
        /// <summary>
        /// True only after EstadoTela(State.Update); every other state clears it, so a save inserts
        /// unless Alterar entered Update first.
        /// </summary>
        bool _isUpdate;
        /// <summary>
        /// The last list fetched from the facade, also used as the grid's ItemsSource.
        /// </summary>
        IList<Sacola> _sacolas;
        /// <summary>
        /// Replaced by a new instance and filled by MontarDados on every save.
        /// </summary>
        Sacola _sacola;
        /// <summary>
        /// Null until a row is selected, and again whenever SelectionChanged runs with no selected
        /// item.
        /// </summary>
        public Sacola SacolaSelecionada { get; set; }

        public CadastroSacola()
        {
            InitializeComponent();
            _sacola = new Sacola();
        }
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    EstadoCrud(estado);
                    // The grid is enabled before the selection is set, because
                    // dgSacolas_SelectionChanged ignores changes while the grid is disabled. This
                    // order lets the reselected row reload SacolaSelecionada and the fields.
                    dgSacolas.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;
                    txtDescricaoEtiquetaUsa.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;

                    // The stored record is reselected by its id so the grid returns to it after a
                    // reload. With no stored record, the first row is picked instead.
                    if (SacolaSelecionada != null)
                        dgSacolas.SelectedValue = SacolaSelecionada.SacolaId;
                    else
                        dgSacolas.SelectedIndex = 0;
                    dgSacolas.Focus();
                    _isUpdate = false;
                    break;
                case State.Insert:
                    EstadoCrud(estado);
                    // Disabling the grid freezes SacolaSelecionada while editing, since selection
                    // changes are then ignored. cbxAtivo is not reset here, so a new record starts
                    // with whatever the checkbox last showed.
                    dgSacolas.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    txtDescricaoEtiquetaUsa.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    txtDescricaoEtiquetaUsa.Text = "";
                    txtDescricao.Focus();
                    _isUpdate = false;
                    break;
                // Update keeps the values CarregarDados loaded from the selected record as the
                // starting point for editing.
                case State.Update:
                    EstadoCrud(estado);
                    dgSacolas.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    txtDescricaoEtiquetaUsa.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    txtDescricao.Focus();
                    _isUpdate = true;
                    break;
                // Delete never calls EstadoCrud itself; the nested Browser call sets the buttons
                // and re-enables the grid.
                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    txtDescricaoEtiquetaUsa.Text = "";
                    EstadoTela(State.Browser);
                    _isUpdate = false;
                    break;
                default:
                    break;
            }
        }
        private void EstadoCrud(State estado)
        {
            // Every state except Browser counts as editing. Insert and Update, for example, hide
            // Novo, Alterar, Fechar and Excluir and show only Salvar and Cancelar.
            var emEdicao = !estado.Equals(State.Browser);
            btnNovo.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnAlterar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnFechar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnExcluir.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnSalvar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnCancelar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
        }
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(State.Insert);
        }
        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            Alterar();
        }
        /// <summary>
        /// When validation fails, nothing is saved and the form stays in its current state with
        /// focus on the empty field.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                MontarDados();
                if (_isUpdate)
                    SacolaSelecionada = Fachada.Fachada.AtualizarSacola(_sacola);
                else
                    SacolaSelecionada = Fachada.Fachada.InserirSacola(_sacola);
                // The list is reloaded while the grid is still disabled, so any selection change
                // the reload causes is ignored. The Browser call then reselects the returned
                // record by id.
                ListarSacolas();
                EstadoTela(State.Browser);
            }
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(State.Browser);
            // The same row is reselected without a SelectionChanged, so its stored values are
            // reloaded over the blank or edited fields.
            CarregarDados();
        }
        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (SacolaSelecionada == null)
            {
                MessageBox.Show("Selecione uma sacola", "Sacola");
                return;
            }
            // The confirmation defaults to Yes, so pressing Enter confirms the delete.
            if (MessageBox.Show("Deseja excluir essa sacola?", "Sacola", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirSacola(SacolaSelecionada);
                ListarSacolas();
                // The fields are cleared after the list reload, so the deleted record's values do
                // not stay on screen.
                EstadoTela(State.Delete);
            }
        }
        private void ListarSacolas()
        {
            // Each call fetches a fresh list and rebinds the grid rather than updating rows in
            // place.
            _sacolas = Fachada.Fachada.ObterTodasSacolas();
            dgSacolas.ItemsSource = _sacolas;
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// With no selected record, the fields keep their current text.
        /// </summary>
        private void CarregarDados()
        {
            if (SacolaSelecionada != null)
            {
                txtCodigo.Text = SacolaSelecionada.SacolaId.ToString();
                txtDescricao.Text = SacolaSelecionada.Nome;
                txtSigla.Text = SacolaSelecionada.Sigla;
                txtDescricaoEtiquetaUsa.Text = SacolaSelecionada.DescricaoEtiquetaUsa;
                cbxAtivo.IsChecked = SacolaSelecionada.Ativo;
            }
        }
        /// <summary>
        /// Each save starts from a new bag, so an insert sends id 0 and no Embalagens. An update
        /// carries over the selected row's Embalagens, so the update goes out with that collection.
        /// </summary>
        private void MontarDados()
        {
            _sacola = new Sacola();
            if (_isUpdate && SacolaSelecionada != null)
            {
                _sacola.SacolaId = SacolaSelecionada.SacolaId;
                _sacola.Embalagens = SacolaSelecionada.Embalagens;
            }
            _sacola.Nome = txtDescricao.Text;
            _sacola.DescricaoEtiquetaUsa = txtDescricaoEtiquetaUsa.Text;
            _sacola.Sigla = txtSigla.Text;
            // Value requires the checkbox to hold true or false; a null IsChecked throws
            // InvalidOperationException.
            _sacola.Ativo = cbxAtivo.IsChecked.Value;
        }
        /// <summary>
        /// Shared by the Alterar button and a grid double-click. Update state is entered only when
        /// a record is selected.
        /// </summary>
        private void Alterar()
        {
            if (SacolaSelecionada == null)
            {
                MessageBox.Show("Selecinone uma sacola", "Sacola");
                return;
            }
            else
                EstadoTela(State.Update);
        }
        private void dgSacolas_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // While the grid is disabled (Insert or Update), selection changes leave
            // SacolaSelecionada and the edited fields alone.
            if (dgSacolas.IsEnabled)
            {
                // The as cast yields null when no row is selected, and CarregarDados then changes
                // nothing.
                SacolaSelecionada = (dgSacolas.SelectedItem as Sacola);
                CarregarDados();
            }
        }
        private void dgSacolas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid is filled before entering Browser so there is a row for the selection step
            // to pick.
            ListarSacolas();
            EstadoTela(State.Browser);
        }
        /// <summary>
        /// Only the description is required. IsNullOrEmpty lets whitespace-only text pass.
        /// </summary>
        private bool ValidarDados()
        {
            if (string.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Focus();
                return false;
            }
            return true;
        }
    }
}
