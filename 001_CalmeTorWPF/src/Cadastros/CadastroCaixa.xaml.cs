using System.Windows;
using CalmeTor.Data.Entidades;
using CalmeTor.WPF.Utils;
using CalmeTor.Data.Enumeradores;

using CalmeTor.Fachada;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Collections.Generic;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interaction logic for CadastroCaixa.xaml
    /// </summary>
    public partial class CadastroCaixa : Window
    {
        private bool _isUpdate;
        private IList<Caixa> _caixas;
        private Caixa _caixa;
        private Caixa _caixaSelecionada;
        public Caixa CaixaSelecionada
        {
            get { return _caixaSelecionada; }
            set { _caixaSelecionada = value; }
        }

        #region construtores
        /// <summary>
        /// Construtor do formulario de Caixa
        /// </summary>
        public CadastroCaixa()
        {
            InitializeComponent();
            _caixa = new Caixa();
        }
        #endregion

        #region metodos

        /// <summary>
        /// Controla formulario
        /// </summary>
        /// <param name="estado"></param>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                case State.Browser:
                    EstadoCrud(estado);

                    dgCaixas.IsEnabled = true;
                    // Restores the normal colour, which clears any red error colour set by
                    // ValidarDados.
                    txtDescricao.Background = Funcoes.AlteraCorTextBox(BackGround.White);
                    txtSigla.Background = Funcoes.AlteraCorTextBox(BackGround.White);

                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtSigla.IsReadOnly = true;

                    cbxAtivo.IsEnabled = false;

                    // Selects by CaixaId (SelectedValuePath) rather than by object, so a reloaded
                    // list still finds the same box.
                    if (CaixaSelecionada != null)
                        dgCaixas.SelectedValue = CaixaSelecionada.CaixaId;
                    else
                        dgCaixas.SelectedIndex = 0;

                    dgCaixas.Focus();
                    _isUpdate = false;
                    break;

                case State.Insert:
                    EstadoCrud(estado);

                    dgCaixas.IsEnabled = false;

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

                case State.Update:
                    EstadoCrud(estado);

                    dgCaixas.IsEnabled = false;

                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtSigla.IsReadOnly = false;

                    cbxAtivo.IsEnabled = true;

                    txtDescricao.Focus();
                    _isUpdate = true;
                    break;

                case State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtSigla.Text = "";
                    EstadoTela(State.Browser);
                    _isUpdate = false;
                    break;
            }
        }

        /// <summary>
        /// Controla CRUD do formulario
        /// </summary>
        /// <param name="estado"></param>
        private void EstadoCrud(State estado)
        {
            // Every state but Browser shows only Salvar and Cancelar, so a record cannot be left
            // mid-edit by another action.
            bool emEdicao = (estado != State.Browser);

            btnNovo.Visibility = (emEdicao) ? Visibility.Collapsed : Visibility.Visible;
            btnAlterar.Visibility = (emEdicao) ? Visibility.Collapsed : Visibility.Visible;
            btnFechar.Visibility = (emEdicao) ? Visibility.Collapsed : Visibility.Visible;
            btnExcluir.Visibility = (emEdicao) ? Visibility.Collapsed : Visibility.Visible;
            btnSalvar.Visibility = (!emEdicao) ? Visibility.Collapsed : Visibility.Visible;
            btnCancelar.Visibility = (!emEdicao) ? Visibility.Collapsed : Visibility.Visible;
        }
        #endregion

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
            // Validation stops at the first empty field and paints only that box red. The red
            // stays until the Browser state resets the backgrounds.
            if (ValidarDados())
            {
                MontarDados();
                if (_isUpdate)
                    CaixaSelecionada = CalmeTor.Fachada.Fachada.AtualizarCaixa(_caixa);
                else
                    CaixaSelecionada = CalmeTor.Fachada.Fachada.InserirCaixa(_caixa);
                // The list is reloaded while the grid is still disabled, so the selection change
                // from the new ItemsSource is ignored and the box returned by the facade stays in
                // CaixaSelecionada. Browser then re-enables the grid and selects that box by id.
                ListarCaixas();
                EstadoTela(State.Browser);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(State.Browser);
            // The same box is reselected without a SelectionChanged, so its stored values are
            // reloaded over the blank or edited fields.
            CarregarDados();
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (CaixaSelecionada == null)
            {
                MessageBox.Show("Selecione uma caixa", "Caixa");
                return;
            }

            if (MessageBox.Show("Deseja excluir essa caixa?", "Caixa", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirCaixa(CaixaSelecionada);
                ListarCaixas();
                // Clears the deleted box's data from the fields before returning to browse mode.
                EstadoTela(State.Delete);
            }
        }

        private void ListarCaixas()
        {
            _caixas = Fachada.Fachada.ObterTodasCaixas();
            dgCaixas.ItemsSource = _caixas;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CarregarDados()
        {
            if (CaixaSelecionada != null)
            {
                txtCodigo.Text = CaixaSelecionada.CaixaId.ToString();
                txtDescricao.Text = CaixaSelecionada.Nome;
                txtSigla.Text = CaixaSelecionada.Sigla;
                cbxAtivo.IsChecked = CaixaSelecionada.Ativo;
            }
        }

        private void MontarDados()
        {
            // Each save starts from a new box, so an insert sends id 0 (which marks it) and no
            // package links from an earlier update.
            _caixa = new Caixa();
            //caso seja update, adiciono o caixa id para atualizacao
            if (_isUpdate && CaixaSelecionada != null)
            {
                _caixa.CaixaId = CaixaSelecionada.CaixaId;
                //adiciono as embalagens caso seja update para comparacao nas validacoes
                _caixa.Embalagens = CaixaSelecionada.Embalagens;
            }

            _caixa.Nome = txtDescricao.Text;
            _caixa.Sigla = txtSigla.Text;
            // cbxAtivo is a two-state checkbox, so IsChecked holds a value here.
            _caixa.Ativo = cbxAtivo.IsChecked.Value;
        }

        /// <summary>
        /// Double-click edits only when a box is selected.
        /// </summary>
        private void Alterar()
        {
            if (CaixaSelecionada == null)
            {
                MessageBox.Show("Selecinone uma caixa", "Caixa");
                return;
            }

            EstadoTela(State.Update);
        }

        private void dgCaixas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While inserting or editing the grid is disabled, so selection changes must not
            // replace CaixaSelecionada or overwrite what is being typed.
            if (dgCaixas.IsEnabled)
            {
                CaixaSelecionada = dgCaixas.SelectedItem as Caixa;
                CarregarDados();
            }
        }

        private void dgCaixas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ListarCaixas();
            EstadoTela(State.Browser);
        }

        private bool ValidarDados()
        {
            // Only empty text is rejected; text of spaces only passes.
            if (String.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Background = Funcoes.AlteraCorTextBox(BackGround.Red);
                txtDescricao.Focus();
                return false;
            }

            if (String.IsNullOrEmpty(txtSigla.Text))
            {
                txtSigla.Background = Funcoes.AlteraCorTextBox(BackGround.Red);
                txtSigla.Focus();
                return false;
            }

            return true;
        }
    }
}
