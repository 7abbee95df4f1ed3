/*
 * A WPF window for keeping producer records: it lists all producers in a grid, shows the selected
 * one in the form, and creates, edits and deletes them through the Fachada facade. EstadoTela is
 * the single switch between browsing and editing. It sets which controls are editable and which
 * buttons show, and it sets whether a save inserts or updates. The field ProdutorSelecionado links
 * the grid, the form and the area and GGN dialogs. Those dialogs change the selected producer's
 * lists in place, and only Salvar sends them to the facade. Window_Loaded must run first, because
 * it fills the exporter combo and the producer grid before Browser selects a row.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CalmeTor.WPF.Cadastros
{
    public partial class CadastroProdutor : Window
    {
        /// <summary>
        /// True only after entering Update. It chooses AtualizarProdutor over InserirProdutor on
        /// save.
        /// </summary>
        private bool _isUpdate;
        /// <summary>
        /// The grid's ItemsSource. It is replaced by each ListarProdutores call, so any change to
        /// the data shows only after a reload.
        /// </summary>
        private IList<Produtor> _produtores;
        /// <summary>
        /// Made new by btnNovo_Click, so an insert carries no earlier producer's Id or lists.
        /// MontarDados refills it on every save; an update copies the selected record's Id and
        /// lists into it.
        /// </summary>
        private Produtor _produtor;
        /// <summary>
        /// The producer shown in the form. The grid sets it only while the grid is enabled, btnNovo
        /// sets it to the blank new producer, and a save sets it to the facade's result. The area
        /// and GGN buttons change its lists directly.
        /// </summary>
        private Produtor _produtorSelecionado;
        /// <summary>
        /// Filled once in Window_Loaded with active exporters only. A producer whose exporter is
        /// inactive has no matching entry in the combo.
        /// </summary>
        private IList<Exportador> _exportadores;

        /// <summary>
        /// A plain wrapper over the field, with no change notification, so setting it does not
        /// refresh the form; CarregarDados must be called for that.
        /// </summary>
        public Produtor ProdutorSelecionado 
        {
            get { return _produtorSelecionado; }
            set { _produtorSelecionado = value; }
        }

        /// <summary>
        /// _produtor is created here so MontarDados has an object to fill even when the first save
        /// is an update, with no Novo click before it.
        /// </summary>
        public CadastroProdutor()
        {
            InitializeComponent();
            _produtor = new Produtor();
        }

        #region Métodos de CRUD

        /// <summary>
        /// Sets which controls are editable for each state and whether a save inserts or updates.
        /// Delete clears the form and then behaves as Browser.
        /// </summary>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    // The grid is enabled before a row is selected below, so
                    // dgProdutores_SelectionChanged accepts the selection and loads that
                    // producer's fields.
                    EstadoCrud(estado);
                    dgProdutores.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtFazenda.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;
                    cbExportador.IsEnabled = false;
                    dgAreas.IsReadOnly = true;
                    dgGgns.IsReadOnly = true;

                    if (ProdutorSelecionado != null)
                    {
                        // The grid picks the row whose selected value equals this Id. After a
                        // save, this is the row returned by the facade in the reloaded list.
                        dgProdutores.SelectedValue = ProdutorSelecionado.ProdutorId;
                    }
                    else
                    {
                        // With no earlier selection, the first row is taken. On the first load,
                        // this is what fills the form.
                        dgProdutores.SelectedIndex = 0;
                    }

                    dgProdutores.Focus();

                    _isUpdate = false;

                    break;

                case State.Insert:
                    EstadoCrud(estado);
                    // A disabled grid makes SelectionChanged ignore changes, so the form is not
                    // overwritten while editing, and a double-click cannot start another edit.
                    dgProdutores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtFazenda.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    cbExportador.IsEnabled = true;
                    dgAreas.IsReadOnly = false;
                    dgGgns.IsReadOnly = false;
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtFazenda.Text = "";
                    cbxAtivo.IsChecked = false;
                    dgAreas.ItemsSource = null;
                    dgGgns.ItemsSource = null;
                    txtDescricao.Focus();

                    _isUpdate = false;

                    break;

                case State.Update:
                    EstadoCrud(estado);
                    // Unlike Insert, no field is cleared, so the values loaded from the selected
                    // producer stay and can be edited.
                    dgProdutores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtFazenda.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    cbExportador.IsEnabled = true;
                    dgAreas.IsReadOnly = false;
                    dgGgns.IsReadOnly = false;
                    txtDescricao.Focus();

                    _isUpdate = true;
                    break;

                // Fields are cleared before falling into Browser. After a delete, the old
                // selection no longer matches a row, so nothing reloads and the deleted producer's
                // values stay off screen.
                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtFazenda.Text = "";
                    dgAreas.ItemsSource = null;
                    dgGgns.ItemsSource = null;
                    EstadoTela(State.Browser);

                    _isUpdate = false;
                    break;
            }
        }

        //Método que manipula o estado dos botões da tela
        private void EstadoCrud(State estado)
        {
            // Every state other than Browser counts as editing. That covers Update and
            // Insert. Save, Cancel and the area/GGN buttons show, and
            // navigation buttons hide.
            bool emEdicao = !estado.Equals(State.Browser);
            btnNovo.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnAlterar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnFechar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnExcluir.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnSalvar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnCancelar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnAddAreaGgn.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverAreaGgn.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnAlterarAreaGgn.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The state is set first, which clears the form. The new Produtor then becomes both the
        /// object to save and the selection, so the area and GGN dialogs add to the producer being
        /// created.
        /// </summary>
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(State.Insert);

            _produtor = new Produtor();
            ProdutorSelecionado = _produtor;
        }

        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            Alterar();
        }

        /// <summary>
        /// When validation fails, nothing is saved and the state stays the same. ValidarDados has
        /// already focused the bad field.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                MontarDados();

                if (_isUpdate)
                {
                    // The updated record returned by the facade becomes the selection, so Browser
                    // reselects it by its Id.
                    _produtorSelecionado = Fachada.Fachada.AtualizarProdutor(_produtor);
                }
                else
                {
                    // The facade's result becomes the selection, so Browser can reselect the
                    // saved row by its Id.
                    _produtorSelecionado = Fachada.Fachada.InserirProdutor(_produtor);
                }

                // Reload before Browser, so the reselect searches the fresh list that contains
                // the saved row.
                ListarProdutores();

                EstadoTela(State.Browser);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Area and GGN edits change the selected producer in place, so the session that holds
            // it is dropped and the list is read again from the database before Browser reselects
            // the row. The same row may be reselected without SelectionChanged, so the selection is
            // taken from the grid and the fields are reloaded here. After a cancelled insert no row
            // matches and nothing is selected.
            CalmeTor.Repositories.GerenciadorBD.Instance.LimparSessao();
            ListarProdutores();
            EstadoTela(State.Browser);
            ProdutorSelecionado = dgProdutores.SelectedItem as Produtor;
            CarregarDados();
        }

        /// <summary>
        /// Delete works on the current selection and needs a Yes in the confirmation. Yes is also
        /// the default button, so Enter confirms.
        /// </summary>
        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (ProdutorSelecionado == null)
            {
                MessageBox.Show("Selecione um Produtor", "Produtor");
                return;
            }

            if (MessageBox.Show("Deseja excluir esse Produtor?", "Produtor",
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirProdutor(ProdutorSelecionado);

                // The list is reloaded before the Delete state, so the deleted producer is already
                // gone from the grid when Browser tries to reselect it.
                ListarProdutores();
                EstadoTela(State.Delete);
            }
        }

        /// <summary>
        /// Every call reads all producers from the facade again and rebinds the grid, which resets
        /// its rows and selection.
        /// </summary>
        private void ListarProdutores()
        {
            _produtores = Fachada.Fachada.ObterTodosProdutores();
            dgProdutores.ItemsSource = _produtores;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Without a selection it does nothing, and the form keeps whatever it held before. The
        /// area and GGN grids are bound to the producer's own lists, not to copies, so dialog edits
        /// show in them directly.
        /// </summary>
        private void CarregarDados()
        {
            if (ProdutorSelecionado != null)
            {
                txtCodigo.Text = ProdutorSelecionado.Codigo.ToString();
                txtDescricao.Text = ProdutorSelecionado.Nome;
                txtFazenda.Text = ProdutorSelecionado.NomeFazenda;
                // The exporter is matched by ExportadorId against the combo's items, which hold
                // active exporters only.
                cbExportador.SelectedValue = ProdutorSelecionado.Exportador.ExportadorId;
                cbxAtivo.IsChecked = ProdutorSelecionado.Ativo;
                dgAreas.ItemsSource = ProdutorSelecionado.Areas;
                dgGgns.ItemsSource = ProdutorSelecionado.Ggns;
            }
        }

        /// <summary>
        /// Copies the form into _produtor before a save. On update, the Id and the area and GGN
        /// lists come from the selected record. On insert, they come from the grids' sources. A
        /// source that is not a List of that type gives null here.
        /// </summary>
        private void MontarDados()
        {
            if (_isUpdate && ProdutorSelecionado != null)
            {
                _produtor.ProdutorId = ProdutorSelecionado.ProdutorId;
                _produtor.Areas = ProdutorSelecionado.Areas;
                _produtor.Ggns = ProdutorSelecionado.Ggns;
            }
            else
            {
                _produtor.Areas = dgAreas.ItemsSource as List<Area>;
                _produtor.Ggns = dgGgns.ItemsSource as List<Ggn>;
            }

            // The conversion does not fail here, because ValidarDados has already checked the text
            // with int.TryParse.
            _produtor.Codigo = Convert.ToInt32(txtCodigo.Text);
            // The whole exporter object from the combo is stored, not just its Id.
            _produtor.Exportador = cbExportador.SelectedItem as Exportador;
            _produtor.Nome = txtDescricao.Text;
            _produtor.NomeFazenda = txtFazenda.Text;
            _produtor.Ativo = (bool)cbxAtivo.IsChecked;
        }

        /// <summary>
        /// Reached by the Alterar button and by double-clicking a row. Editing is refused when no
        /// producer is selected.
        /// </summary>
        private void Alterar()
        {
            if (ProdutorSelecionado == null)
            {
                MessageBox.Show("Selecinone um Produtor", "Produtor");
                return;
            }

            EstadoTela(State.Update);
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Fires for user clicks and for the reselects in EstadoTela, but only while the grid is
        /// enabled. During Insert and Update the selection and the form stay as they are.
        /// </summary>
        private void dgProdutores_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (dgProdutores.IsEnabled)
            {
                ProdutorSelecionado = dgProdutores.SelectedItem as Produtor;
                CarregarDados();
            }
        }

        private void dgProdutores_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Alterar();
        }

        /// <summary>
        /// The exporter combo is filled before the producers are listed. When Browser then selects
        /// the first row, CarregarDados can match that producer's exporter in the combo.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Apenas exportadores ativos
            _exportadores = Fachada.Fachada.ObterTodosExportadores().Where(x => x.Ativo).ToList();

            // Carregando ComboBox dos Exportadores
            cbExportador.ItemsSource = _exportadores;

            ListarProdutores();

            EstadoTela(State.Browser);
        }

        /// <summary>
        /// The typed name and farm are written into the selected producer before the dialog opens,
        /// because the dialog receives that producer. The open tab decides whether an area or a GGN
        /// is added. Cancel later drops these in-place changes by clearing the session and
        /// reloading.
        /// </summary>
        private void btnAddAreaGgn_Click(object sender, RoutedEventArgs e)
        {
            ProdutorSelecionado.Nome = txtDescricao.Text;
            ProdutorSelecionado.NomeFazenda = txtFazenda.Text;

            if (tabArea.IsSelected)
            {
                // Área
                CadastroArea cadastroArea = new CadastroArea(null, ProdutorSelecionado);
                cadastroArea.Owner = this;
                cadastroArea.ShowDialog();

                // A dialog that returns no Area, or no Ggn in the other branch, adds nothing.
                if (cadastroArea.Area != null)
                {
                    ProdutorSelecionado.Areas.Add(cadastroArea.Area);

                    // Setting ItemsSource to null and back makes the grid read the changed list
                    // again.
                    dgAreas.ItemsSource = null;
                    dgAreas.ItemsSource = ProdutorSelecionado.Areas;
                }
            }
            else
            {
                // GGN
                CadastroGgn cadastroGgn = new CadastroGgn(null, ProdutorSelecionado);
                cadastroGgn.Owner = this;
                cadastroGgn.ShowDialog();

                if (cadastroGgn.Ggn != null)
                {
                    ProdutorSelecionado.Ggns.Add(cadastroGgn.Ggn);

                    dgGgns.ItemsSource = null;
                    dgGgns.ItemsSource = ProdutorSelecionado.Ggns;
                }
            }
        }

        /// <summary>
        /// Removes the row chosen in the grid of the open tab from the selected producer's list.
        /// With no row chosen, it shows a message and changes nothing.
        /// </summary>
        private void btnRemoverAreaGgn_Click(object sender, RoutedEventArgs e)
        {
            if (tabArea.IsSelected)
            {
                // Área
                Area area;

                area = dgAreas.SelectedItem as Area;
                if (area != null)
                {
                    ProdutorSelecionado.Areas.Remove(area);
                    dgAreas.ItemsSource = null;
                    dgAreas.ItemsSource = ProdutorSelecionado.Areas;
                }
                else
                {
                    MessageBox.Show("Selecione uma Área!", "Produtor");
                    return;
                }
            }
            else
            {
                // GGN
                Ggn ggn;

                ggn = dgGgns.SelectedItem as Ggn;
                if (ggn != null)
                {
                    ProdutorSelecionado.Ggns.Remove(ggn);
                    dgGgns.ItemsSource = null;
                    dgGgns.ItemsSource = ProdutorSelecionado.Ggns;
                }
                else
                {
                    MessageBox.Show("Selecione um GGN!", "Produtor");
                    return;
                }

            }
        }

        /// <summary>
        /// The chosen area or GGN is passed to its dialog with IsUpdate set before ShowDialog. The
        /// dialog edits that same object, so nothing is added to the list; the grid is only rebound
        /// when the dialog returns a result.
        /// </summary>
        private void btnAlterarAreaGgn_Click(object sender, RoutedEventArgs e)
        {
            if (tabArea.IsSelected)
            {
                // Área
                Area area = dgAreas.SelectedItem as Area;
                if (area != null)
                {
                    CadastroArea cadastroArea = new CadastroArea(area, ProdutorSelecionado);
                    cadastroArea.Owner = this;
                    cadastroArea.IsUpdate = true;
                    cadastroArea.ShowDialog();

                    if (cadastroArea.Area != null)
                    {
                        dgAreas.ItemsSource = null;
                        dgAreas.ItemsSource = ProdutorSelecionado.Areas;
                    }
                }
                else
                {
                    MessageBox.Show("Selecione uma Área!", "Produtor");
                    return;
                }
            }
            else
            {
                // GGN
                Ggn ggn = dgGgns.SelectedItem as Ggn;
                if (ggn != null)
                {
                    CadastroGgn cadastroGgn = new CadastroGgn(ggn, ProdutorSelecionado);
                    cadastroGgn.Owner = this;
                    cadastroGgn.IsUpdate = true;
                    cadastroGgn.ShowDialog();

                    if (cadastroGgn.Ggn != null)
                    {
                        dgGgns.ItemsSource = null;
                        dgGgns.ItemsSource = ProdutorSelecionado.Ggns;
                    }
                }
                else
                {
                    MessageBox.Show("Selecione um Ggn!", "Produtor");
                    return;
                }
            }
        }

        #endregion

        #region Validações

        /// <summary>
        /// Stops at the first missing or invalid field and focuses it without showing a message.
        /// </summary>
        private bool ValidarDados()
        {
            // Only receives the TryParse result; the number itself is read again by MontarDados.
            int codigo;
            // MontarDados converts the code to Int32, so "12a" or "3000000000" fail here.
            if (string.IsNullOrEmpty(txtCodigo.Text) || !int.TryParse(txtCodigo.Text, out codigo))
            {
                txtCodigo.Focus();
                return false;
            }

            // A text of spaces only passes this check. The farm name and the Ativo box are not
            // checked, so an empty farm name is saved as it is.
            if (string.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Focus();
                return false;
            }

            // An exporter is required, because MontarDados stores the combo's selected item as the
            // producer's exporter.
            if (cbExportador.SelectedItem == null)
            {
                cbExportador.Focus();
                return false;
            }

            return true;
        }

        #endregion
    }
}
