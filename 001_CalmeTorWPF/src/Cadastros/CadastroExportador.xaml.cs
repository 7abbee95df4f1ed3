/*
 * Master-detail window that lists exporters in a grid and adds, changes or deletes them through
 * the Fachada calls. EstadoTela runs a small state machine: Browser enables the grid and locks the
 * fields, Insert and Update lock the grid and unlock the fields, and Delete blanks the fields and
 * falls back to Browser. EstadoCrud shows Novo, Alterar, Excluir and Fechar in Browser and Salvar
 * and Cancelar otherwise. The _isUpdate flag, set by each state, tells Salvar whether to update or
 * insert, and the exporter returned by the facade becomes ExportadorSelecionado so the reloaded
 * grid can select it again.
 */
namespace CalmeTor.WPF.Cadastros
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using CalmeTor.Data.Entidades;
    using CalmeTor.Data.Enumeradores;

    public partial class CadastroExportador : Window
    {
        /// <summary>
        /// True only while the screen is in Update state; btnSalvar_Click reads it to choose
        /// between AtualizarExportador and InserirExportador.
        /// </summary>
        private bool _isUpdate;
        private IList<Exportador> _exportadores;
        /// <summary>
        /// Made new by MontarDados for every save.
        /// </summary>
        private Exportador _exportador;
        /// <summary>
        /// The current exporter: set from grid selection while the grid is enabled and from the
        /// result of each save, and read by CarregarDados, Alterar and Excluir.
        /// </summary>
        private Exportador _exportadorSelecionado;

        public Exportador ExportadorSelecionado
        {
            get
            {
                return _exportadorSelecionado;
            }

            set
            {
                _exportadorSelecionado = value;
            }
        }

        public CadastroExportador()
        {
            this.InitializeComponent();
            this._exportador = new Exportador();
        }

        #region Métodos Auxiliares

        /// <summary>
        /// Controla o layout da tela 
        /// </summary>
        /// <param name="estado">Estado atual da tela</param>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    this.EstadoCrud(estado);
                    // The grid is enabled before a row is selected, because
                    // dgExportadores_SelectionChanged ignores changes while the grid is disabled;
                    // selecting here then updates ExportadorSelecionado and the fields.
                    dgExportadores.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;
                    cbxAtivo.IsEnabled = false;
                    if (this.ExportadorSelecionado != null)
                    {
                        // Selecting by ExportadorId lets the same exporter be found again after
                        // ListarExportadores has replaced the ItemsSource.
                        dgExportadores.SelectedValue = this.ExportadorSelecionado.ExportadorId;
                    }
                    else
                    {
                        // With no current exporter the first row is chosen, which through
                        // SelectionChanged becomes the current exporter.
                        dgExportadores.SelectedIndex = 0;
                    }
                    dgExportadores.Focus();
                    this._isUpdate = false;
                    break;
                case State.Insert:
                    this.EstadoCrud(estado);
                    // Disabling the grid keeps selection changes from replacing
                    // ExportadorSelecionado or the field values while the user types.
                    dgExportadores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    txtCodigo.Text = string.Empty;
                    txtDescricao.Text = string.Empty;
                    txtSigla.Text = string.Empty;
                    // A new exporter starts with blank fields and marked active.
                    cbxAtivo.IsChecked = true;
                    txtDescricao.Focus();
                    this._isUpdate = false;
                    break;
                case State.Update :
                    this.EstadoCrud(estado);
                    dgExportadores.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;
                    cbxAtivo.IsEnabled = true;
                    // Unlike Insert, the fields keep the values CarregarDados loaded for the
                    // current exporter, which the user then edits.
                    txtDescricao.Focus();
                    this._isUpdate = true;
                    break;
                case State.Delete:
                    // ExportadorSelecionado is left as it was, so the Browser state reached next
                    // takes its SelectedValue branch.
                    txtCodigo.Text = string.Empty; 
                    txtDescricao.Text = string.Empty; 
                    txtSigla.Text = string.Empty;
                    this.EstadoTela(State.Browser);
                    this._isUpdate = false;
                    break;
            }
        }

        /// <summary>
        /// Controla a visibilidade dos botões da tela
        /// </summary>
        /// <param name="estado">Estado atual da tela</param>
        private void EstadoCrud(State estado)
        {
            // Any state other than Browser counts as editing and shows only Salvar and Cancelar.
            bool emEdicao = !estado.Equals(State.Browser);
            btnNovo.Visibility = emEdicao == true ? Visibility.Collapsed : Visibility.Visible;
            btnAlterar.Visibility = emEdicao == true ? Visibility.Collapsed : Visibility.Visible;
            btnFechar.Visibility = emEdicao == true ? Visibility.Collapsed : Visibility.Visible;
            btnExcluir.Visibility = emEdicao == true ? Visibility.Collapsed : Visibility.Visible;
            btnSalvar.Visibility = emEdicao == true ? Visibility.Visible : Visibility.Collapsed;
            btnCancelar.Visibility = emEdicao == true ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        #region Botões
        // Botão Novo
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Insert);
        }

        // Botão Alterar
        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            this.Alterar();
        }

        // Botão Salvar
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // Validation comes first because MontarDados converts txtCodigo with Convert.ToInt32,
            // which needs text that parses as an int.
            if (this.ValidarDados())
            {
                this.MontarDados();
                if (this._isUpdate)
                {
                    _exportadorSelecionado = Fachada.Fachada.AtualizarExportador(this._exportador);
                }
                else
                {
                    _exportadorSelecionado = Fachada.Fachada.InserirExportador(this._exportador);
                }

                // The list is reloaded before returning to Browser so the saved exporter, now in
                // ExportadorSelecionado, can be reselected among the fresh rows.
                this.ListarExportadores();
                this.EstadoTela(State.Browser);
            }
        }

        // Botão Cancelar
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Browser);
            // If Browser leaves the selection unchanged, SelectionChanged does not fire, so this
            // call is what puts the stored values back over unsaved edits; after a cancelled
            // insert it shows the exporter that was current before Novo.
            this.CarregarDados();
        }

        // Botão Excluir
        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (this.ExportadorSelecionado == null)
            {
                MessageBox.Show("Selecione um Exportador", "Exportador");
                return;
            }

            // Yes is passed as the default result of the question box.
            if (MessageBox.Show("Deseja excluir esse Exportador?", "Exportador", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirExportador(this.ExportadorSelecionado);
                this.ListarExportadores();
                this.EstadoTela(State.Delete);
            }
        }

        // Botão Fechar
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Inserção dos dados
        //Monta a grid de Exportador
        private void ListarExportadores()
        {
            _exportadores = Fachada.Fachada.ObterTodosExportadores();
            dgExportadores.ItemsSource = _exportadores;
        }        

        /// <summary>
        /// Carrega os dados que serão exibido(s) na tela de consulta
        /// </summary>
        private void CarregarDados()
        {
            // With no current exporter the fields keep whatever they already held.
            if (this.ExportadorSelecionado != null)
            {   
                txtCodigo.Text = this.ExportadorSelecionado.Codigo.ToString();
                txtDescricao.Text = this.ExportadorSelecionado.Nome;
                txtSigla.Text = this.ExportadorSelecionado.Sigla;
                cbxAtivo.IsChecked = this.ExportadorSelecionado.Ativo;
            }
        }

        /// <summary>
        /// Prepara o objeto para ser gravado
        /// </summary>
        private void MontarDados()
        {
            // Each save starts from a new exporter, so an insert sends id 0 and carries no producer
            // list from an earlier update.
            this._exportador = new Exportador();
            // Only an update copies the id and the producer list of the current exporter into the
            // new object.
            if (this._isUpdate && this.ExportadorSelecionado != null)
            {
                this._exportador.ExportadorId = this.ExportadorSelecionado.ExportadorId;
                this._exportador.Produtores = this.ExportadorSelecionado.Produtores;
            }

            this._exportador.Codigo = Convert.ToInt32(txtCodigo.Text);
            this._exportador.Nome = txtDescricao.Text;
            this._exportador.Sigla = txtSigla.Text;
            this._exportador.Ativo = cbxAtivo.IsChecked.Value;
        }

        private void Alterar()
        {
            if (ExportadorSelecionado == null)
            {
                MessageBox.Show("Selecinone um Exportador", "Exportador");
                return;
            }

            this.EstadoTela(State.Update);
        }
        #endregion

        #region Eventos
        private void dgExportadores_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // While the grid is disabled in Insert and Update, selection changes are ignored so
            // they cannot replace the exporter being edited.
            if (dgExportadores.IsEnabled)
            {
                this.ExportadorSelecionado = dgExportadores.SelectedItem as Exportador;
                this.CarregarDados();
            }
        }

        private void dgExportadores_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double-click goes through the same check as Alterar, so it shows the message when no
            // exporter is selected.
            Alterar();
        }

        /// <summary>
        /// Carrega os dados assim que é iniciada a tela
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is loaded first so the Browser state has rows to select from.
            this.ListarExportadores();
            this.EstadoTela(State.Browser);
        }
        #endregion

        #region Validar o preenchimento dos dados
        /// <summary>
        /// Verificação dos dados digitados
        /// </summary>
        /// <returns>bool</returns>
        private bool ValidarDados()
        {
            int codigo;
            // The parsed value is thrown away; the check only makes sure Convert.ToInt32 in
            // MontarDados will succeed on the same text.
            if (string.IsNullOrEmpty(txtCodigo.Text) || !int.TryParse(txtCodigo.Text, out codigo))
            {
                txtCodigo.Focus();
                return false;
            }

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
        #endregion
    }
}
