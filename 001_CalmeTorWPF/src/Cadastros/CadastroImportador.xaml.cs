/*
 * A WPF window for listing, inserting, editing and deleting importer records, with all persistence
 * done through static calls on Fachada.Fachada. A grid shows the list that ListarImportadores
 * loads, and picking a row stores it in ImportadorSelecionado and copies its values into the text
 * boxes and check boxes. The buttons move the screen between browse and edit states through
 * EstadoTela, which also sets the _isUpdate flag that Save reads. On save, the fields are
 * validated and copied into the reused _importador instance, then sent to the facade, and the
 * returned record becomes the selection before the list is reloaded.
 */
namespace CalmeTor.WPF.Cadastros
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Data.Entidades;
    using Data.Enumeradores;

    /// <summary>
    /// Lógica interna para CadastroImportador.xaml
    /// </summary>
    public partial class CadastroImportador
    {
        #region Propriedades

        /// <summary>
        /// True only in the Update state; it makes Save update rather than insert.
        /// </summary>
        private bool _isUpdate;

        /// <summary>
        /// The latest list from the facade, bound as the grid's ItemsSource and replaced as a whole
        /// on every reload.
        /// </summary>
        private IList<Importador> _importadores;

        /// <summary>
        /// A single instance, created in the constructor and refilled by MontarDados before every
        /// insert or update instead of being created anew for each save.
        /// </summary>
        private Importador _importador;

        /// <summary>
        /// Either the row last picked while the grid was enabled or the record returned by the last
        /// save, and null until one of these happens. CarregarDados, the Update id and Delete all
        /// read it.
        /// </summary>
        private Importador _importadorSelecionado;

        public Importador ImportadorSelecionado
        {
            get { return _importadorSelecionado; }
            set { _importadorSelecionado = value; }
        }

        #endregion //Propriedades.

        #region Construtores

        public CadastroImportador()
        {
            InitializeComponent();
            _importador = new Importador();
        }

        #endregion //Construtores.

        #region Metodos

        /// <summary>
        /// Browser enables the grid with read-only fields; Insert and Update disable the grid and
        /// unlock the fields; Delete clears the fields and then returns to Browser.
        /// </summary>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                {
                    EstadoCrud(estado);
                    dgImportadores.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtNome.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;
                    cbxGgnCaixa.IsEnabled = false;
                    cbxGgnCumbuca.IsEnabled = false;
                    cbxEtiquetaSelriria.IsEnabled = false;
                    cbxEtiquetaEuropa.IsEnabled = false;
                    if (ImportadorSelecionado != null)
                    {
                        // The kept record is reselected by its id rather than by reference,
                        // because the reloaded list may hold different objects.
                        dgImportadores.SelectedValue = ImportadorSelecionado.ImportadorId;
                    }
                    else
                    {
                        // With nothing kept yet, as on the first load, the first row is chosen.
                        dgImportadores.SelectedIndex = 0;
                    }

                    dgImportadores.Focus();
                    _isUpdate = false;
                    break;
                }

                case State.Insert:
                {
                    EstadoCrud(estado);
                    // The disabled grid also makes dgImportadores_SelectionChanged ignore
                    // selection changes, so the fields being edited are not overwritten.
                    dgImportadores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtNome.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    cbxGgnCaixa.IsEnabled = true;
                    cbxGgnCumbuca.IsEnabled = true;
                    cbxEtiquetaSelriria.IsEnabled = true;
                    cbxEtiquetaEuropa.IsEnabled = true;
                    // Insert starts from blank fields, whereas Update keeps the values loaded from
                    // the selected row.
                    txtCodigo.Text = "";
                    txtNome.Text = "";
                    txtSigla.Text = "";
                    cbxAtivo.IsChecked = false;
                    cbxEtiquetaEuropa.IsChecked = false;
                    cbxEtiquetaSelriria.IsChecked = false;
                    cbxGgnCaixa.IsChecked = false;
                    cbxGgnCumbuca.IsChecked = false;
                    txtNome.Focus();
                    _isUpdate     = false;
                    break;
                }

                case State.Update:
                {
                    EstadoCrud(estado);
                    dgImportadores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtNome.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    cbxGgnCaixa.IsEnabled = true;
                    cbxGgnCumbuca.IsEnabled = true;
                    cbxEtiquetaSelriria.IsEnabled = true;
                    cbxEtiquetaEuropa.IsEnabled = true;
                    // The fields keep the values that CarregarDados loaded, so the user edits the
                    // selected record in place.
                    txtNome.Focus();
                    _isUpdate = true;
                    break;
                }

                case State.Delete:
                {
                    txtCodigo.Text = "";
                    txtNome.Text = "";
                    txtSigla.Text = "";
                    cbxAtivo.IsChecked = false;
                    cbxEtiquetaEuropa.IsChecked = false;
                    cbxEtiquetaSelriria.IsChecked = false;
                    cbxGgnCaixa.IsChecked = false;
                    cbxGgnCumbuca.IsChecked = false;
                    // The fields are cleared before returning to Browser, so values from the
                    // deleted importer do not stay on screen if no row ends up selected.
                    EstadoTela(State.Browser);
                    _isUpdate = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Browser shows only the browse buttons; every other state shows only Save and Cancel.
        /// </summary>
        private void EstadoCrud(State estado)
        {
            // Any state other than Browser counts as editing.
            bool emEdicao = !estado.Equals(State.Browser);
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

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // On failure, ValidarDados has already focused the offending field, and the screen
            // stays in its edit state with no message.
            if(ValidarDados())
            {
                // This must run only after validation passes, because MontarDados converts the
                // code text with Convert.ToInt32 and relies on the earlier TryParse check.
                MontarDados();
                if (_isUpdate)
                {
                    // The returned importer becomes the selection, so Browser reselects the saved
                    // row after the list is reloaded.
                    _importadorSelecionado = Fachada.Fachada.AtualizarImportador(_importador);
                }
                else
                {
                    _importadorSelecionado = Fachada.Fachada.InserirImportador(_importador);    
                }

                // The reload comes before Browser, so the reselection by id runs against the fresh
                // list.
                ListarImportadores();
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
            // Delete needs a selection, because the facade call is given ImportadorSelecionado.
            if (ImportadorSelecionado == null)
            {
                MessageBox.Show("Selecione um importador", "Importador");
                return;
            }

            // Yes is passed as the default result, so pressing Enter confirms the deletion.
            if(MessageBox.Show("Deseja excluir esse importador?", "Importador", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirImportador(ImportadorSelecionado);
                // The list is reloaded before the Delete state, so the deleted row is already gone
                // when Browser picks a selection.
                ListarImportadores();
                EstadoTela(State.Delete);
            }
        }

        private void ListarImportadores()
        {
            _importadores       = Fachada.Fachada.ObterTodosImportadores();
            dgImportadores.ItemsSource = _importadores;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CarregarDados()
        {
            // With no selection the fields are left as they are.
            if (ImportadorSelecionado != null)
            {
                // The integer code is shown as text, and MontarDados converts it back.
                txtCodigo.Text              = ImportadorSelecionado.Codigo.ToString();
                txtNome.Text                = ImportadorSelecionado.Nome;
                txtSigla.Text               = ImportadorSelecionado.Sigla;
                cbxAtivo.IsChecked          = ImportadorSelecionado.Ativo;
                cbxGgnCaixa.IsChecked       = ImportadorSelecionado.GgnCaixa;
                cbxGgnCumbuca.IsChecked     = ImportadorSelecionado.GgnCumbuca;
                // The Selriria check box is bound to the EtiquetaOharu property, both here and in
                // MontarDados.
                cbxEtiquetaSelriria.IsChecked  = ImportadorSelecionado.EtiquetaOharu;
                cbxEtiquetaEuropa.IsChecked = ImportadorSelecionado.EtiquetaEuropa;
            }
        }

        private void MontarDados()
        {
            // The id is reset first so that an insert never carries the id left on the reused
            // instance by an earlier update; only Update with a selection copies the real id.
            _importador.ImportadorId        = 0;
            if (_isUpdate && ImportadorSelecionado != null)
            {
                _importador.ImportadorId        = ImportadorSelecionado.ImportadorId;
            }
            _importador.Codigo              = Convert.ToInt32(txtCodigo.Text);
            _importador.Nome                = txtNome.Text;
            _importador.Sigla               = txtSigla.Text;
            // IsChecked is nullable, and .Value assumes that each box holds true or false, as set
            // by the Insert state and CarregarDados.
            _importador.Ativo               = cbxAtivo.IsChecked.Value;
            _importador.GgnCaixa            = cbxGgnCaixa.IsChecked.Value;
            _importador.GgnCumbuca          = cbxGgnCumbuca.IsChecked.Value;
            _importador.EtiquetaOharu          = cbxEtiquetaSelriria.IsChecked.Value;
            _importador.EtiquetaEuropa      = cbxEtiquetaEuropa.IsChecked.Value;
        }

        /// <summary>
        /// The Alter button and a double-click on the grid share this path, so both require a
        /// selection before Update.
        /// </summary>
        private void Alterar()
        {
            if (ImportadorSelecionado == null)
            {
                MessageBox.Show("Selecinone um importador", "Importador");
                return;
            }

            EstadoTela(State.Update);
        }

        private void dgImportadores_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selection changes are ignored while the grid is disabled during editing.
            if (dgImportadores.IsEnabled)
            {
                // The as-cast gives null when nothing is selected or the item is not an
                // Importador, and CarregarDados then leaves the fields unchanged.
                ImportadorSelecionado = dgImportadores.SelectedItem as Importador;
                CarregarDados();
            }
        }

        private void dgImportadores_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }

        #endregion //Metodos.

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is loaded first so that Browser has rows to select.
            ListarImportadores();
            EstadoTela(State.Browser);
        }

        /// <summary>
        /// The checks run in the order code, numeric code, name, sigla, and the first failure
        /// focuses that field and returns false. For example, a code of "12a" passes the empty
        /// check but fails TryParse, and a name of only spaces passes because IsNullOrEmpty does
        /// not trim.
        /// </summary>
        private bool ValidarDados()
        {
            if(String.IsNullOrEmpty(txtCodigo.Text))
            {
                txtCodigo.Focus();
                return false;
            }

            int codigo;
            // TryParse also rejects values outside the int range, such as "99999999999", so the
            // later Convert.ToInt32 cannot overflow.
            if (!int.TryParse(txtCodigo.Text, out codigo))
            {
                txtCodigo.Focus();
                return false;
            }

            if(String.IsNullOrEmpty(txtNome.Text))
            {
                txtNome.Focus();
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
