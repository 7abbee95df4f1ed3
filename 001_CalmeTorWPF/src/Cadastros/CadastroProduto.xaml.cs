/*
 * Drives a product maintenance window: a grid lists every product returned by Fachada, and the
 * text boxes show, edit or clear one product. EstadoTela switches the screen among the Browser,
 * Insert, Update and Delete states, with EstadoCrud choosing which buttons are visible, and
 * _isUpdate records whether the next save updates or inserts. Selecting a row in the grid sets
 * ProdutoSelecionado and fills the fields, but only while the grid is enabled, which is in
 * Browser. Saving checks the numeric fields and builds a fresh Produto with MontarDados. It then
 * sends that product to Fachada, returns to Browser and reloads the list, so the first row is
 * selected again.
 */
using System;
using System.Collections.Generic;
using CalmeTor.Data.Entidades;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CalmeTor.WPF.Cadastros
{
    /// <summary>
    /// Interação lógica para CadastroProduto.xaml
    /// </summary>
    public partial class CadastroProduto : Window
    {
        /// <summary>
        /// True only after EstadoTela(Update), since every other case sets it false.
        /// btnSalvar_Click uses it to choose AtualizarProduto over InserirProduto.
        /// </summary>
        private bool _isUpdate;
        /// <summary>
        /// Holds the last list returned by Fachada.ObterTodosProdutos and also serves as the grid's
        /// ItemsSource. Each call to ListarProdutos replaces it.
        /// </summary>
        private IList<Produto> _produtos;
        /// <summary>
        /// Made new by MontarDados for every save, so nothing carries over from a previous save.
        /// </summary>
        private Produto _produto;
        /// <summary>
        /// Set from the grid selection only while the grid is enabled. Insert and Update disable
        /// the grid, so during editing it keeps the row chosen beforehand. Cancel reloads the
        /// fields from that row, and an update takes its id from it.
        /// </summary>
        public Produto ProdutoSelecionado { get; set; }

        public CadastroProduto()
        {
            InitializeComponent();
            EstadoTela(Data.Enumeradores.State.Browser);
            _produto = new Produto();
        }

        #region Métodos Privados

        /// <summary>
        /// Each of Browser, Insert and Update sets every button's IsEnabled and every text box's
        /// IsReadOnly for that mode. Insert also clears the fields, while Update keeps the values
        /// loaded from the selected product.
        /// </summary>
        private void EstadoTela(Data.Enumeradores.State estado)
        {
            switch (estado)
            {
                case Data.Enumeradores.State.Browser:
                    EstadoCrud(estado);
                    btnNovo.IsEnabled = true;
                    btnAlterar.IsEnabled = true;
                    btnFechar.IsEnabled = true;
                    btnExcluir.IsEnabled = true;

                    btnSalvar.IsEnabled = false;
                    btnCancelar.IsEnabled = false;


                    dgProdutos.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtPeso.IsReadOnly = true;
                    txtSiglaVariedade.IsReadOnly = true;
                    txtSiglaCaixa.IsReadOnly = true;
                    txtSiglaCalibre.IsReadOnly = true;
                    txtSiglaCor.IsReadOnly = true;
                    txtSiglaSacola.IsReadOnly = true;
                    
                    _isUpdate = false;
                    break;
                case Data.Enumeradores.State.Insert:
                    EstadoCrud(estado);
                    btnNovo.IsEnabled = false;
                    btnAlterar.IsEnabled = false;
                    btnFechar.IsEnabled = false;
                    btnExcluir.IsEnabled = false;

                    btnSalvar.IsEnabled = true;
                    btnCancelar.IsEnabled = true;

                    dgProdutos.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtPeso.IsReadOnly = false;
                    txtSiglaVariedade.IsReadOnly = false;
                    txtSiglaCaixa.IsReadOnly = false;
                    txtSiglaCalibre.IsReadOnly = false;
                    txtSiglaCor.IsReadOnly = false;
                    txtSiglaSacola.IsReadOnly = false;

                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtPeso.Text = "";
                    txtSiglaVariedade.Text = "";
                    txtSiglaCaixa.Text = "";
                    txtSiglaCalibre.Text = "";
                    txtSiglaCor.Text = "";
                    txtSiglaSacola.Text = "";

                    txtCodigo.Focus();
                    _isUpdate = false;
                    break;
                case Data.Enumeradores.State.Update:
                    EstadoCrud(estado);
                    btnNovo.IsEnabled = false;
                    btnAlterar.IsEnabled = false;
                    btnFechar.IsEnabled = false;
                    btnExcluir.IsEnabled = false;

                    btnSalvar.IsEnabled = true;
                    btnCancelar.IsEnabled = true;

                    dgProdutos.IsEnabled = false;
                    txtCodigo.IsReadOnly = false;
                    txtDescricao.IsReadOnly = false;
                    txtPeso.IsReadOnly = false;
                    txtSiglaVariedade.IsReadOnly = false;
                    txtSiglaCaixa.IsReadOnly = false;
                    txtSiglaCalibre.IsReadOnly = false;
                    txtSiglaCor.IsReadOnly = false;
                    txtSiglaSacola.IsReadOnly = false;

                    txtCodigo.Focus();
                    _isUpdate = true;
                    break;
                // Delete does not call EstadoCrud and leaves the buttons and grid as they were,
                // which is the Browser layout because Excluir is only enabled there. It clears the
                // fields before the list is reloaded.
                case Data.Enumeradores.State.Delete:
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtPeso.Text = "";
                    txtSiglaVariedade.Text = "";
                    txtSiglaCaixa.Text = "";
                    txtSiglaCalibre.Text = "";
                    txtSiglaCor.Text = "";
                    txtSiglaSacola.Text = "";
                    _isUpdate = false;
                    break;
                default:
                    break;
            }
        }

        private void EstadoCrud(Data.Enumeradores.State estado)
        {
            // Any state other than Browser shows only Salvar and Cancelar and collapses the other
            // buttons.
            var emEdicao = !estado.Equals(Data.Enumeradores.State.Browser);
            btnNovo.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnAlterar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnFechar.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnExcluir.Visibility = emEdicao ? Visibility.Collapsed : Visibility.Visible;
            btnSalvar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
            btnCancelar.Visibility = emEdicao ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        #region Eventos de controles
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            EstadoTela(Data.Enumeradores.State.Insert);
        }

        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            Alterar();
        }

        /// <summary>
        /// The state returns to Browser before the list reloads, so the grid is enabled again when
        /// ListarProdutos selects the first row and fills the fields from it.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // numero is only a parse target and its value is thrown away, so one variable serves
            // both checks. For example, code "12" with an empty weight passes, but weight "1.5"
            // fails TryParse. The message then appears and the screen stays in its editing state.
            int numero;
            // MontarDados converts the code, and the weight when one is typed, to Int32.
            if (!int.TryParse(txtCodigo.Text, out numero) || (!string.IsNullOrEmpty(txtPeso.Text) && !int.TryParse(txtPeso.Text, out numero)))
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "Produto");
                return;
            }

            MontarDados();

            if (_isUpdate)
            {
                Fachada.Fachada.AtualizarProduto(_produto);
            }
            else
            {
                Fachada.Fachada.InserirProduto(_produto);
            }
            EstadoTela(Data.Enumeradores.State.Browser);
            ListarProdutos();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // The selection did not change, so the fields are reloaded here to discard the edits.
            EstadoTela(Data.Enumeradores.State.Browser);
            CarregarDados();
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (ProdutoSelecionado == null)
            {
                MessageBox.Show("Selecione um produto", "Produto");
            }
            else
            {
                // Yes is the dialog's default button, and only a Yes answer deletes the product.
                if (MessageBox.Show("Deseja excluir esse Produto?", "Produto", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes).Equals(MessageBoxResult.Yes))
                {
                    Fachada.Fachada.ExcluirProduto(ProdutoSelecionado);
                    // Clears the removed product's values from the fields. The reload that follows
                    // then selects row 0 of the remaining products.
                    EstadoTela(Data.Enumeradores.State.Delete);
                    ListarProdutos();
                }
            }
        }

        private void ListarProdutos()
        {
            _produtos = Fachada.Fachada.ObterTodosProdutos();
            dgProdutos.ItemsSource = _produtos;
            // Selecting row 0 raises SelectionChanged, which sets ProdutoSelecionado and fills the
            // fields only while the grid is enabled. Callers must therefore be back in Browser
            // before calling this.
            dgProdutos.SelectedIndex = 0;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With no selection, the fields keep whatever they already hold. Peso is shown through
        /// ToString, so a zero weight appears as 0 and is read back as 0 on save.
        /// </summary>
        private void CarregarDados()
        {
            if (ProdutoSelecionado != null)
            {
                txtCodigo.Text = ProdutoSelecionado.ProdutoId.ToString();
                txtDescricao.Text = ProdutoSelecionado.Nome;
                txtPeso.Text = ProdutoSelecionado.Peso.ToString();
                txtSiglaVariedade.Text = ProdutoSelecionado.Variedade;
                txtSiglaCaixa.Text = ProdutoSelecionado.Caixa;
                txtSiglaCalibre.Text = ProdutoSelecionado.Calibre;
                txtSiglaCor.Text = ProdutoSelecionado.Cor;
                txtSiglaSacola.Text = ProdutoSelecionado.Sacola;
            }
        }

        private void MontarDados()
        {
            _produto = new Produto();
            // txtCodigo must hold an integer even in update mode; btnSalvar_Click checks it first.
            _produto.ProdutoId = Convert.ToInt32(txtCodigo.Text);
            // In update mode the id always comes from the selected product, so a different code
            // typed over it is ignored. The typed code is used as the id only on insert.
            if (_isUpdate && ProdutoSelecionado != null)
            {
                _produto.ProdutoId = ProdutoSelecionado.ProdutoId;
            }
            _produto.Nome = txtDescricao.Text;

            // An empty weight leaves Peso at zero.
            if (!string.IsNullOrEmpty(txtPeso.Text))
            {
                _produto.Peso = Convert.ToInt32(txtPeso.Text);
            }
            _produto.Variedade = txtSiglaVariedade.Text;
            _produto.Caixa = txtSiglaCaixa.Text;
            _produto.Calibre = txtSiglaCalibre.Text;
            _produto.Cor = txtSiglaCor.Text;
            _produto.Sacola = txtSiglaSacola.Text;
        }

        #endregion

        /// <summary>
        /// Shared by the Alterar button and a double-click on the grid. Without a selection it
        /// shows a warning and leaves the state unchanged.
        /// </summary>
        private void Alterar()
        {
            if (ProdutoSelecionado == null)
            {
                MessageBox.Show("Selecinone um produto", "Produto");
                return;
            }
            EstadoTela(Data.Enumeradores.State.Update);
            txtDescricao.Focus();
        }

        private void dgProdutos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes while Insert or Update has the grid disabled, so neither
            // ProdutoSelecionado nor the fields being typed are overwritten.
            if (dgProdutos.IsEnabled)
            {
                ProdutoSelecionado = dgProdutos.SelectedItem as Produto;
                CarregarDados();
            }
        }

        private void dgProdutos_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }

        /// <summary>
        /// The grid stays empty until the window has loaded. The constructor only sets the initial
        /// Browser state.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ListarProdutos();
        }
    }
}
