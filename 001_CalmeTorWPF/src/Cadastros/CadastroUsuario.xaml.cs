/*
 * Manages users through a grid and a detail form that switch between browsing, insert and update
 * modes. EstadoTela sets the mode: it enables or locks the grid and fields, sets the buttons
 * through EstadoCrud, and sets _isUpdate. Picking a row while browsing stores it as
 * UsuarioSelecionado and fills the form from it. Salvar validates the form and copies it into one
 * reused Usuario object. It then inserts or updates through the facade according to _isUpdate,
 * keeps the returned user as selected, reloads the lists, and goes back to browsing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interaction logic for CadastroUsuario.xaml
    /// </summary>
    public partial class CadastroUsuario : Window
    {
        #region Atributos Privados

        /// <summary>
        /// True only in the Update state. It decides whether Salvar updates or inserts, whether
        /// MontarDados keeps the id, and whether a password is required.
        /// </summary>
        bool _isUpdate;

        private IList<Usuario> _usuarios; 
        private IList<Produtor> _produtores;
        /// <summary>
        /// One instance is reused for every save, so MontarDados must overwrite each field it
        /// sends, including the id.
        /// </summary>
        private Usuario _usuario;
        /// <summary>
        /// The grid's current user, or the user returned by the last save; the Browser state uses
        /// its id to reselect the row.
        /// </summary>
        private Usuario _usuarioSelecionado;
        private Produtor _produtorSelecionado;

        #endregion

        #region Atributos Públicos

        public Usuario UsuarioSelecionado
        {
            get { return _usuarioSelecionado; }
            set
            {
                _usuarioSelecionado = value;
            } 
        }

        #endregion

        #region Construtor

        public CadastroUsuario()
        {
            InitializeComponent();
            _usuario = new Usuario();
        }

        #endregion

        #region Métodos Privados

        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    EstadoCrud(estado);
                    dgUsuarios.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtNome.IsReadOnly = true;
                    txtLogin.IsReadOnly = true;
                    txtSenha.IsEnabled = false;
                    cbxAtivo.IsEnabled = false;
                    chkProdutores.IsEnabled = false;
                    chkMudarProdutor.IsEnabled = false;
                    // A combo box has no read-only mode, so turning off hit testing and focus
                    // blocks mouse and keyboard input while it stays visible.
                    cbCarregarProdutor.IsHitTestVisible = cbCarregarProdutor.Focusable = false;
                    if (UsuarioSelecionado != null)
                    {
                        // Reselects by UsuarioId after a reload. Without a selected user the first
                        // row is picked; when that changes the selection, the just-enabled grid
                        // fills the form through dgUsuarios_SelectionChanged.
                        dgUsuarios.SelectedValue = UsuarioSelecionado.UsuarioId;
                    }
                    else
                    {
                        dgUsuarios.SelectedIndex = 0;
                    }
                    dgUsuarios.Focus();
                    _isUpdate = false;
                    break;
                case State.Insert:
                    EstadoCrud(estado);
                    // The grid is disabled while editing, which also makes
                    // dgUsuarios_SelectionChanged ignore selection changes until browsing resumes.
                    dgUsuarios.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtNome.IsReadOnly = txtLogin.IsReadOnly = false;
                    txtSenha.IsEnabled = true;
                    cbxAtivo.IsEnabled = true;
                    chkProdutores.IsEnabled = true;
                    chkMudarProdutor.IsEnabled = true;
                    cbCarregarProdutor.IsHitTestVisible = cbCarregarProdutor.Focusable = true;
                    // Only the text fields are cleared; the check boxes and the producer combo
                    // keep the values of the user shown before.
                    txtCodigo.Text = txtNome.Text = txtLogin.Text = txtSenha.Password = "";
                    txtLogin.Focus();
                    _isUpdate = false;
                    break;
                case State.Update:
                    EstadoCrud(estado);
                    dgUsuarios.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtNome.IsReadOnly = txtLogin.IsReadOnly = false;
                    txtSenha.IsEnabled = true;
                    cbxAtivo.IsEnabled = true;
                    chkProdutores.IsEnabled = true;
                    chkMudarProdutor.IsEnabled = true;
                    cbCarregarProdutor.IsHitTestVisible = cbCarregarProdutor.Focusable = true;
                    // Unlike Insert, the fields keep the selected user's loaded values as the
                    // starting point for the edit.
                    txtLogin.Focus();
                    _isUpdate = true;
                    break;
                case State.Delete:
                    // Clears the deleted user's text, then reuses the Browser branch for the
                    // layout; _isUpdate is set again after that recursive call.
                    txtCodigo.Text = txtNome.Text = txtLogin.Text = txtSenha.Password = "";
                    EstadoTela(State.Browser);
                    _isUpdate = false;
                    break;
            }
        }
        private void EstadoCrud(State estado)
        {
            // Browser shows Novo, Alterar, Fechar and Excluir; every other state passed here shows
            // only Salvar and Cancelar.
            var emNavegacao = Equals(estado, State.Browser);
            btnNovo.Visibility = emNavegacao ? Visibility.Visible : Visibility.Collapsed;
            btnAlterar.Visibility = emNavegacao ? Visibility.Visible : Visibility.Collapsed;
            btnFechar.Visibility = emNavegacao ? Visibility.Visible : Visibility.Collapsed;
            btnExcluir.Visibility = emNavegacao ? Visibility.Visible : Visibility.Collapsed;
            btnSalvar.Visibility = emNavegacao ? Visibility.Collapsed : Visibility.Visible;
            btnCancelar.Visibility = emNavegacao ? Visibility.Collapsed : Visibility.Visible;
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(State.Insert);
        }
        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            Alterar();
        }
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                MontarDados();
                if (_isUpdate)
                {
                    // The facade returns the saved user; keeping it as selected lets the Browser
                    // state reselect it after the reload.
                    _usuarioSelecionado = Fachada.Fachada.AtualizarUsuario(_usuario);
                }
                else
                {
                    _usuarioSelecionado = Fachada.Fachada.InserirUsuario(_usuario);
                }
                // The reload happens while the grid is still disabled, so clearing its items
                // cannot overwrite _usuarioSelecionado. Browser then runs on the new rows.
                ListarUsuarios();
                EstadoTela(State.Browser);
            }
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Browser comes first to re-enable the grid and reset _isUpdate. CarregarDados then
            // restores the form from the selected user, discarding the edits; with no selected
            // user the typed text stays.
            EstadoTela(State.Browser);
            CarregarDados();
        }
        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (UsuarioSelecionado == null)
            {
                MessageBox.Show("Selecione um usuário", "Usuário");
                return;
            }

            // Yes is the default button, so pressing Enter confirms the deletion.
            if (MessageBox.Show("Deseja excluir esse usuário?", "Usuário", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirUsuario(UsuarioSelecionado);
                ListarUsuarios();
                EstadoTela(State.Delete);
            }
        }

        private void ListarUsuarios()
        {
            _usuarios = Fachada.Fachada.ObterTodosUsuarios();
            dgUsuarios.ItemsSource = _usuarios;
            // Only active producers are listed, so an inactive producer cannot be chosen for a
            // user.
            _produtores = CalmeTor.Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            cbCarregarProdutor.ItemsSource = _produtores;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        } 
        private void CarregarDados()
        {
            if (UsuarioSelecionado != null)
            {
                txtCodigo.Text = UsuarioSelecionado.UsuarioId.ToString();
                txtNome.Text = UsuarioSelecionado.Nome;
                txtLogin.Text = UsuarioSelecionado.Login;
                // The stored password is a one-way hash and is not shown; left empty, Alterar keeps it.
                txtSenha.Password = "";
                cbxAtivo.IsChecked = UsuarioSelecionado.Ativo;
                // Setting this check box runs the Checked or Unchecked handler, which shows the
                // combo or hides and clears it before the producer is assigned below.
                chkProdutores.IsChecked = UsuarioSelecionado.Produtor != null;
                cbCarregarProdutor.SelectedItem = UsuarioSelecionado.Produtor;
                chkMudarProdutor.IsChecked = UsuarioSelecionado.MudaProdutor;
            }
        }
        private void MontarDados()
        {
            // The id is reset on each save because _usuario is reused; an insert always sends 0.
            _usuario.UsuarioId = 0;
            if (_isUpdate && UsuarioSelecionado != null)
            {
                _usuario.UsuarioId = UsuarioSelecionado.UsuarioId;         
            }
            _usuario.Nome = txtNome.Text.Trim();
            _usuario.Login = txtLogin.Text;
            _usuario.Senha = txtSenha.Password;
            // The producer is read from the combo alone; unchecking chkProdutores clears the
            // combo, so the user is saved with no producer.
            _produtorSelecionado = cbCarregarProdutor.SelectedItem as Produtor;
            _usuario.Produtor = _produtorSelecionado;
            // IsChecked.Value assumes a two-state check box; a null state would throw
            // InvalidOperationException here.
            _usuario.MudaProdutor = chkMudarProdutor.IsChecked.Value;
            _usuario.Ativo = cbxAtivo.IsChecked.Value;
        }
        private void Alterar()
        {
            if (UsuarioSelecionado == null)
            {
                MessageBox.Show("Selecinone um usuário", "Usuário");
                return;
            }
            EstadoTela(State.Update);
        }

        private void dgUsuarios_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The guard skips selection changes raised while the grid is disabled, such as
            // clearing its items during a reload in the middle of a save.
            if (dgUsuarios.IsEnabled)
            {
                UsuarioSelecionado = dgUsuarios.SelectedItem as Usuario;
                CarregarDados();
            }
        }
        private void dgUsuarios_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on a row starts editing the same way as Alterar, including the check
            // for a selected user.
            Alterar();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The lists are loaded before the Browser state so that selecting the first row has
            // data to pick.
            ListarUsuarios();
            EstadoTela(State.Browser); 
        }
        private bool ValidarDados()
        {
            if (string.IsNullOrEmpty(txtLogin.Text))
            {
                txtLogin.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(txtNome.Text))
            {
                txtNome.Focus();
                return false;
            }

            // A password is required only when inserting; an update may leave it empty.
            if (string.IsNullOrEmpty(txtSenha.Password) && !_isUpdate)
            {
                txtSenha.Focus();
                return false;
            }

            return true;
        } 
        private void chkProdutores_Checked(object sender, RoutedEventArgs e)
        {
            cbCarregarProdutor.Visibility = Visibility.Visible;
        }
        private void chkProdutores_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the selection makes MontarDados store no producer while the box is
            // unchecked.
            cbCarregarProdutor.SelectedIndex = -1;
            cbCarregarProdutor.SelectedItem = null;
            cbCarregarProdutor.Visibility = Visibility.Hidden;
        }

        #endregion
    }
}
