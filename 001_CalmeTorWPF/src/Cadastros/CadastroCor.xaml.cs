/*
 * Window for maintaining colours: a grid lists every colour from the Fachada, and the text fields
 * show the selected one. EstadoTela moves the screen between browse, insert, update and delete
 * states, setting which fields are editable and, through EstadoCrud, which buttons are visible.
 * Selecting a row while the grid is enabled stores it in CorSelecionada and copies it into the
 * fields. Salvar validates the fields, builds a new Cor from them, and inserts or updates it
 * through the Fachada. It then reloads the grid and returns to browsing.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interaction logic for CadastroCor.xaml
    /// </summary>
    public partial class CadastroCor : Window
    {
        /// <summary>
        /// Chooses AtualizarCor over InserirCor on save; only the Update state sets it.
        /// </summary>
        private bool _isUpdate;
        /// <summary>
        /// List last fetched from the Fachada and bound as the grid's ItemsSource; replaced on
        /// every reload.
        /// </summary>
        private IList<Cor> _cores;
        /// <summary>
        /// Replaced by a new instance at the start of every save in MontarDados.
        /// </summary>
        private Cor _cor;
        /// <summary>
        /// Colour that the fields show and that Alterar, Excluir and MontarDados act on; set by
        /// grid selection and by the value a save returns.
        /// </summary>
        private Cor _corSelecionada;

        public Cor CorSelecionada
        {
            get { return _corSelecionada; }
            set { _corSelecionada = value; }
        }

        public CadastroCor()
        {
            this.InitializeComponent();
            _cor = new Cor();
        }

        /// <summary>
        /// Browser locks the fields and enables the grid; Insert and Update unlock description,
        /// sigla and Ativo and disable the grid; Delete clears the fields and then applies Browser.
        /// </summary>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    EstadoCrud(estado);
                    dgCores.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;
                    
                    // With nothing selected, the first row is chosen. Because the grid is already
                    // enabled, any resulting SelectionChanged loads that row into the fields.
                    if (CorSelecionada != null)
                    {
                        dgCores.SelectedValue = CorSelecionada.CorId;
                    }
                    else
                    {
                        dgCores.SelectedIndex = 0;
                    }

                    dgCores.Focus();
                    this._isUpdate = false;
                    break;

                case State.Insert:
                    EstadoCrud(estado);
                    // A disabled grid makes dgCores_SelectionChanged ignore selection changes, so
                    // the fields being typed into are not overwritten.
                    dgCores.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    
                    // Only the text fields are cleared; cbxAtivo keeps its previous checked state
                    // for the new colour.
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";

                    txtDescricao.Focus();
                    this._isUpdate = false;
                    break;

                case State.Update:
                    EstadoCrud(estado);
                    dgCores.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    // The fields keep the selected colour's values as the starting point for the
                    // edit.
                    txtDescricao.Focus();
                    this._isUpdate = true;
                    break;
                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    // Reuses the Browser setup after the fields are cleared.
                    EstadoTela(State.Browser);
                    this._isUpdate = false;
                    break;
                default:
                    break;
            }
        }

        private void EstadoCrud(State estado)
        {
            // Every state other than Browser is an edit state that shows only Salvar and
            // Cancelar.
            bool emEdicao = !estado.Equals(State.Browser);
            btnNovo.Visibility = emEdicao ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            btnAlterar.Visibility = emEdicao ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            btnFechar.Visibility = emEdicao ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            btnExcluir.Visibility = emEdicao ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            btnSalvar.Visibility = emEdicao ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            btnCancelar.Visibility = emEdicao ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        private void btnNovo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EstadoTela(State.Insert);
        }

        private void btnAlterar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Alterar();
        }

        private void btnSalvar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // On failure ValidarDados focuses the first empty field, and the window stays in its
            // edit state.
            if (ValidarDados())
            {
                MontarDados();
                if (_isUpdate)
                {
                    // The returned colour becomes CorSelecionada, so Browser reselects it after
                    // the reload.
                    this._corSelecionada = Fachada.Fachada.AtualizarCor(_cor);
                }
                else 
                {
                    this._corSelecionada = Fachada.Fachada.InserirCor(_cor);
                }
                // Reload before switching state, since Browser selects within the current
                // ItemsSource.
                ListarCores();
                EstadoTela(State.Browser);
            }
        }

        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EstadoTela(State.Browser);
            // The same colour is reselected without a SelectionChanged, so its stored values are
            // reloaded over the blank or edited fields.
            CarregarDados();
        }

        private void btnExcluir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CorSelecionada == null)
            {
                MessageBox.Show("Selecione uma cor", "Cor");
                return;
            }

            // Yes is the default button; only a Yes answer deletes.
            if (MessageBox.Show("Deseja excluir essa cor?", "Cor", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirCor(CorSelecionada);
                ListarCores();
                // Delete clears the fields before returning to Browser, which then selects a row
                // of the reloaded list.
                EstadoTela(State.Delete);
            }
        }

        private void ListarCores()
        {
            _cores = Fachada.Fachada.ObterTodasCores();
            dgCores.ItemsSource = _cores;
        }

        private void btnFechar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void CarregarDados()
        {
            // With no selection, the fields keep whatever text they already had.
            if (CorSelecionada != null)
            {
                txtCodigo.Text = CorSelecionada.CorId.ToString();
                txtDescricao.Text = CorSelecionada.Nome;
                txtSigla.Text = CorSelecionada.Sigla;
                cbxAtivo.IsChecked = CorSelecionada.Ativo;
            }
        }

        private void MontarDados()
        {
            // Each save starts from a new colour, so an insert never carries the id or the
            // Embalagens of an earlier update.
            _cor = new Cor();
            // CorSelecionada stays set while inserting, so _isUpdate is what decides whether the
            // id and Embalagens are copied.
            if (_isUpdate && CorSelecionada != null)
            {
                _cor.CorId = CorSelecionada.CorId;
                _cor.Embalagens = CorSelecionada.Embalagens;
            }

            _cor.Nome = txtDescricao.Text;
            _cor.Sigla = txtSigla.Text;
            _cor.Ativo = cbxAtivo.IsChecked.Value;
        }

        /// <summary>
        /// Shared by the Alterar button and a double-click on the grid; it enters Update only when
        /// a colour is selected.
        /// </summary>
        private void Alterar()
        {
            if (CorSelecionada == null)
            {
                MessageBox.Show("Selecinone uma cor", "Cor");
                return;
            }

            EstadoTela(State.Update);
        }

        private void dgCores_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Skipped while editing, when the grid is disabled; a selected item that is not a Cor
            // leaves CorSelecionada null.
            if (dgCores.IsEnabled)
            {
                CorSelecionada = dgCores.SelectedItem as Cor;
                CarregarDados();
            }
        }

        private void dgCores_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Alterar();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Load the list first so Browser has a row to select.
            ListarCores();
            EstadoTela(State.Browser);
        }

        private bool ValidarDados()
        {
            // Descricao is checked before Sigla, so focus lands on the first empty field; text
            // made only of spaces passes.
            if (String.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Focus();
                return false;
            }

            if (String.IsNullOrEmpty(txtSigla.Text))
            {
                txtSigla.Focus();
                return false;
            }

            return true;
        }
    }
}
