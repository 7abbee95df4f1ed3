/*
 * Maintains Variedade records through static Fachada.Fachada calls, using the same grid, field and
 * state flow as the other registration windows: EstadoTela sets locks, button visibility through
 * EstadoCrud and _isUpdate, and VariedadeSelecionada holds the current record. A save also copies
 * the Ativo checkbox to every Embalagem whose Variedade id matches the saved record's id, with one
 * facade update per match. A single _variedade instance is reused for every save, and MontarDados
 * overwrites the fields it sends.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CalmeTor.WPF.Cadastros
{
    public partial class CadastroVariedade : Window
    {
        /// <summary>
        /// Set true only by EstadoTela(State.Update); btnSalvar_Click reads it to choose between
        /// AtualizarVariedade and InserirVariedade.
        /// </summary>
        bool _isUpdate;
        IList<Variedade> _variedades;
        /// <summary>
        /// The same object is passed to the facade on every save. MontarDados resets VariedadeId to
        /// 0 first so an insert never carries a previous id.
        /// </summary>
        Variedade _variedade;
        public Variedade VariedadeSelecionada { get; set; }

        public CadastroVariedade()
        {
            InitializeComponent();
            _variedade = new Variedade();
        }
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    EstadoCrud(estado);
                    dgVariedades.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;

                    // The grid is re-enabled above before this selection, so SelectionChanged
                    // reloads VariedadeSelecionada. With no stored record, the first row is
                    // selected.
                    if (VariedadeSelecionada != null)
                        dgVariedades.SelectedValue = VariedadeSelecionada.VariedadeId;
                    else
                        dgVariedades.SelectedIndex = 0;
                    dgVariedades.Focus();
                    _isUpdate = false;
                    break;
                case State.Insert:
                    EstadoCrud(estado);
                    // Disabling the grid makes SelectionChanged ignore selection changes, so the
                    // record being edited stays fixed.
                    dgVariedades.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    txtDescricao.Focus();
                    _isUpdate = false;
                    break;
                // The fields keep the selected record's loaded values as the starting point for
                // editing.
                case State.Update:
                    EstadoCrud(estado);
                    dgVariedades.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    txtDescricao.Focus();
                    _isUpdate = true;
                    break;
                // The fields are cleared, then the nested Browser call restores the buttons and
                // re-enables the grid.
                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    EstadoTela(State.Browser);
                    _isUpdate = false;
                    break;
                default:
                    break;
            }
        }
        private void EstadoCrud(State estado)
        {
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
        /// If ValidarDados fails, nothing is sent and focus moves to the first empty required
        /// field.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                MontarDados();
                if (_isUpdate)
                    VariedadeSelecionada = Fachada.Fachada.AtualizarVariedade(_variedade);
                else
                    VariedadeSelecionada = Fachada.Fachada.InserirVariedade(_variedade);

                // Embalagens are matched on _variedade.VariedadeId, which for an update is the
                // edited record's id. The lambda dereferences x.Variedade, so each Embalagem is
                // expected to carry one.
                var embalagens = Fachada.Fachada.ObterTodasEmbalagens();
                var embalagensAlteradas = embalagens.Where(x => x.Variedade.VariedadeId.Equals(_variedade.VariedadeId)).ToList();

                // Every matching Embalagem is updated with the checkbox value, even when its Ativo
                // already equals that value, so each save costs one facade call per match.
                foreach (var embalagem in embalagensAlteradas)
                {
                    embalagem.Ativo = cbxAtivo.IsChecked.Value;
                    Fachada.Fachada.AtualizarEmbalagem(embalagem);
                }

                // The reload happens while the grid is still disabled, so its selection changes
                // are ignored until Browser reselects by id.
                ListarVariedades();
                EstadoTela(State.Browser);
            }
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // The same row may be reselected without SelectionChanged, so the fields are reloaded
            // here to discard the edits.
            EstadoTela(State.Browser);
            CarregarDados();
        }
        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (VariedadeSelecionada == null)
            {
                MessageBox.Show("Selecione uma variedade", "Variedade");
                return;
            }
            // The prompt defaults to Yes; after the delete, the list is reloaded and the fields
            // are cleared.
            if (MessageBox.Show("Deseja excluir essa variedade?", "Variedade", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirVariedade(VariedadeSelecionada);
                ListarVariedades();
                EstadoTela(State.Delete);
            }
        }
        private void ListarVariedades()
        {
            // Replaces the list with a fresh fetch on each call and rebinds the grid.
            _variedades = Fachada.Fachada.ObterTodasVariedades();
            dgVariedades.ItemsSource = _variedades;
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// With no selected record, the fields are left untouched.
        /// </summary>
        private void CarregarDados()
        {
            if (VariedadeSelecionada != null)
            {
                txtCodigo.Text = VariedadeSelecionada.VariedadeId.ToString();
                txtDescricao.Text = VariedadeSelecionada.Nome;
                txtSigla.Text = VariedadeSelecionada.Sigla;
                cbxAtivo.IsChecked = VariedadeSelecionada.Ativo;
            }
        }
        private void MontarDados()
        {
            // Example: after an update of id 7 followed by an insert, this reset sends 0 instead
            // of 7.
            _variedade.VariedadeId = 0;
            if (_isUpdate && VariedadeSelecionada != null)
                _variedade.VariedadeId = VariedadeSelecionada.VariedadeId;

            _variedade.Nome = txtDescricao.Text;
            _variedade.Sigla = txtSigla.Text;
            // Value throws InvalidOperationException if IsChecked is null.
            _variedade.Ativo = cbxAtivo.IsChecked.Value;
        }
        /// <summary>
        /// Shared by the Alterar button and a grid double-click. Without a selection, it only shows
        /// a message.
        /// </summary>
        private void Alterar()
        {
            if (VariedadeSelecionada == null)
            {
                MessageBox.Show("Selecinone uma variedade", "Variedade");
                return;
            }
            else
                EstadoTela(State.Update);
        }
        private void dgVariedades_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selection is read only in Browser state, so edits in progress are not overwritten.
            if (dgVariedades.IsEnabled)
            {
                VariedadeSelecionada = (dgVariedades.SelectedItem as Variedade);
                CarregarDados();
            }
        }
        private void dgVariedades_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ListarVariedades();
            EstadoTela(State.Browser);
        }
        /// <summary>
        /// Both the description and the abbreviation (Sigla) are required, and focus goes to the
        /// first one that is empty. Whitespace-only text passes.
        /// </summary>
        private bool ValidarDados()
        {
            if (string.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txtSigla.Text))
            {
                txtSigla.Focus();
                return false;
            }
            return true;
        }
    }
}
