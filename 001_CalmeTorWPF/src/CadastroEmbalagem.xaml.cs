/*
 * Maintains packaging records in a single window: a grid lists every packaging from the facade,
 * and the form below it shows the selected row. EstadoTela switches the window between browsing,
 * inserting, updating and the reset after a delete. It locks or unlocks the fields and, through
 * EstadoCrud, swaps the New/Edit/Delete/Close buttons for Save/Cancel. Selecting a row fills the
 * form through CarregarDados. Saving runs ValidarDados, then MontarDados builds a fresh entity
 * from the form, and the facade's insert or update result becomes the selection that browsing
 * picks again after the list reloads. The chosen packaging type decides whether the EAN or the
 * SSCC box is shown.
 */
using CalmeTor.Data.Entidades;
using CalmeTor.Data.Enumeradores;
using CalmeTor.Fachada;
using CalmeTor.WPF.Cadastros;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CalmeTor.WPF
{
    /// <summary>
    /// Interaction logic for CadastroEmbalagem.xaml
    /// </summary>
    public partial class CadastroEmbalagem : Window
    {
        /// <summary>
        /// Chooses the save path in btnSalvar_Click: true calls AtualizarEmbalagem, false calls
        /// InserirEmbalagem. Only State.Update sets it to true.
        /// </summary>
        private bool _isUpdate;
        /// <summary>
        /// Last list loaded by ListarEmbalagens and bound to the grid; each reload replaces it with
        /// a new list.
        /// </summary>
        private IList<Embalagem> _embalagens;
        /// <summary>
        /// Entity sent to the facade on save; MontarDados replaces it with a new instance each
        /// time.
        /// </summary>
        private Embalagem _embalagem;
        /// <summary>
        /// Row shown in the form. It is set by grid selection, by the result of an insert or
        /// update, and by the Pridatro editor, and browsing selects it again by EmbalagemId.
        /// </summary>
        private Embalagem _embalagemSelecionada;
        public Embalagem EmbalagemSelecionada { get { return this._embalagemSelecionada; } set { this._embalagemSelecionada = value; } }
        /// <summary>
        /// Only active varieties and packaging types are loaded, once, in the constructor and bound
        /// to the two combos, so they are not refreshed while the window stays open.
        /// </summary>
        private IList<Variedade> _variedades;
        private IList<TipoEmbalagem> _tiposEmbalagens;

        /// <summary>
        /// The combos are filled here, before Window_Loaded lists the packagings and enters
        /// browsing.
        /// </summary>
        public CadastroEmbalagem()
        {
            InitializeComponent();
            this._embalagem = new Embalagem();
            _variedades =
                Fachada.Fachada.ObterTodasVariedades().Where(x => x.Ativo).ToList();
            cbVariedade.ItemsSource = _variedades;
            _tiposEmbalagens =
                Fachada.Fachada.ObterTodosTiposEmbalagens().Where(x => x.Ativo).ToList();
            cbTipoEmbalagem.ItemsSource = _tiposEmbalagens;
        }

        /// <summary>
        /// Applies one screen state. Browser, Insert and Update each set the buttons through
        /// EstadoCrud and choose which fields can be edited; Delete clears the form and then runs
        /// Browser.
        /// </summary>
        private void EstadoTela(State estado)
        {
            switch (estado)
            {
                // Busca 
                case State.Browser:
                    this.EstadoCrud(estado);
                    dgEmbalagens.IsEnabled = true;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = true;
                    txtCodigoEan.IsReadOnly = true;
                    txtCodigoSscc.IsReadOnly = true;
                    txtPeso.IsReadOnly = true;
                    cbVariedade.IsEnabled = false;
                    cbTipoEmbalagem.IsEnabled = false;
                    cbxEmbalagemIsCaixaCumbuca.IsEnabled = false;
                    cbxAtivo.IsEnabled = false;
                    btnPridatro.IsEnabled = false;
                    // The grid is enabled above before the selection is set, so a change of row
                    // reaches dgEmbalagens_SelectionChanged and reloads the form. With nothing
                    // selected the first row is picked, as on the first load.
                    if (EmbalagemSelecionada != null)
                    {
                        dgEmbalagens.SelectedValue = EmbalagemSelecionada.EmbalagemId;
                    }
                    else
                        dgEmbalagens.SelectedIndex = 0;
                    dgEmbalagens.Focus();
                    this._isUpdate = false;
                    break;
                // Insert 
                case State.Insert:
                    this.EstadoCrud(estado);
                    dgEmbalagens.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtPeso.IsReadOnly = false;
                    cbVariedade.IsEnabled = true;
                    cbTipoEmbalagem.IsEnabled = true;
                    txtCodigoEan.IsReadOnly = false;
                    txtCodigoSscc.IsReadOnly = false;
                    cbxEmbalagemIsCaixaCumbuca.IsEnabled = true;
                    cbxAtivo.IsEnabled = true;
                    // The Pridatro button is enabled only in Update, where an existing selected
                    // packaging is being edited.
                    btnPridatro.IsEnabled = false;

                    // The text boxes and combos are cleared, but the active, cumbuca, Europe and
                    // USA check boxes keep the values of the last row shown.
                    txtCodigo.Text = "";
                    txtDescricao.Text = "";
                    txtPeso.Text = "";
                    txtCodigoEan.Text = "";
                    txtEan.Text = "";
                    txtCodigoSscc.Text = "";
                    cbVariedade.SelectedItem = null;
                    cbTipoEmbalagem.SelectedItem = null;
                    txtDescricao.Focus();
                    this._isUpdate = false;
                    break;
                // Altera 
                case State.Update:
                    this.EstadoCrud(estado);
                    dgEmbalagens.IsEnabled = false;
                    txtCodigo.IsReadOnly = true;
                    txtDescricao.IsReadOnly = false;
                    txtPeso.IsReadOnly = false;
                    txtCodigoEan.IsReadOnly = false;
                    txtCodigoSscc.IsReadOnly = false;
                    cbVariedade.IsEnabled = true;
                    cbTipoEmbalagem.IsEnabled = true;
                    cbxEmbalagemIsCaixaCumbuca.IsEnabled = true;
                    cbxAtivo.IsEnabled = true;
                    btnPridatro.IsEnabled = true;

                    // The loaded values stay in the fields, so the user edits them in place.
                    txtDescricao.Focus();
                    this._isUpdate = true;
                    break;

                case State.Delete:
                    {
                        // Runs after the row was deleted and the list reloaded. It clears the
                        // form, including the two check boxes, before returning to browsing.
                        txtCodigo.Text = "";
                        txtDescricao.Text = "";
                        txtPeso.Text = "";
                        txtCodigoEan.Text = "";
                        txtEan.Text = "";
                        txtCodigoSscc.Text = "";
                        cbVariedade.SelectedItem = null;
                        cbTipoEmbalagem.SelectedItem = null;
                        cbxEmbalagemIsCaixaCumbuca.IsChecked = false;
                        cbxAtivo.IsChecked = false;
                        this.EstadoTela(State.Browser);
                        this._isUpdate = false;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Browser shows New, Edit, Close and Delete. Insert, Update and Delete show only Save and
        /// Cancel, and Delete switches back at once because it calls Browser.
        /// </summary>
        private void EstadoCrud(State estado)
        {
            bool editmode = !estado.Equals(State.Browser);
            this.btnNovo.Visibility = editmode == true ? Visibility.Collapsed : Visibility.Visible;
            this.btnAlterar.Visibility = editmode == true ? Visibility.Collapsed : Visibility.Visible;
            this.btnFechar.Visibility = editmode == true ? Visibility.Collapsed : Visibility.Visible;
            this.btnExcluir.Visibility = editmode == true ? Visibility.Collapsed : Visibility.Visible;
            this.btnSalvar.Visibility = editmode == true ? Visibility.Visible : Visibility.Collapsed;
            this.btnCancelar.Visibility = editmode == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Insert);
        }

        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            this.Alterar();
        }

        /// <summary>
        /// Nothing happens if validation fails; focus is already on the first field that failed.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarDados())
            {
                this.MontarDados();
                if (this._isUpdate)
                    _embalagemSelecionada = Fachada.Fachada.AtualizarEmbalagem(_embalagem);
                else
                    _embalagemSelecionada = Fachada.Fachada.InserirEmbalagem(_embalagem);
                // The list is reloaded before browsing, so the inserted or updated row held in
                // _embalagemSelecionada exists in the grid and can be selected again by its
                // EmbalagemId.
                ListarEmbalagens();
                this.EstadoTela(State.Browser);
            }
        }

        /// <summary>
        /// Returns to browsing without going through State.Delete, so the fields are not cleared
        /// here. The same row is reselected without a SelectionChanged, so the selection's stored
        /// values are reloaded over the blank or edited fields.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.EstadoTela(State.Browser);
            CarregarDados();
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            if (EmbalagemSelecionada == null)
            {
                MessageBox.Show("Selecione uma Embalagem", "Embalagem");
                return;
            }

            // The confirmation dialog defaults to Yes. After deleting, the list is reloaded and
            // State.Delete clears the form.
            if (MessageBox.Show("Deseja excluir essa Embalagem?", "Embalagem", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                Fachada.Fachada.ExcluirEmbalagem(EmbalagemSelecionada);
                ListarEmbalagens();
                EstadoTela(State.Delete);
            }
        }

        /// <summary>
        /// Fetches all packagings, active or not, unlike the combo sources, which are filtered by
        /// Ativo.
        /// </summary>
        private void ListarEmbalagens()
        {
            this._embalagens = Fachada.Fachada.ObterTodasEmbalagens();
            dgEmbalagens.ItemsSource = this._embalagens;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Copies the selection into the form and shows either the SSCC or the EAN box by type
        /// name, using the same rule as cbTipoEmbalagem_SelectionChanged. With no selection it
        /// leaves the fields as they are and only disables the Pridatro button.
        /// </summary>
        private void CarregarDados()
        {
            if (EmbalagemSelecionada != null)
            {
                this.txtCodigo.Text = EmbalagemSelecionada.EmbalagemId.ToString();
                this.txtDescricao.Text = EmbalagemSelecionada.Nome;
                cbVariedade.SelectedItem = EmbalagemSelecionada.Variedade;

                // The name is compared in upper case, so "Caixa" or "caixa" also count as a box.
                if (EmbalagemSelecionada.TipoEmbalagem.Nome.ToUpper() == "CAIXA")
                {
                    lblCodigoEanSscc.Text = "Código SSCC:";
                    txtCodigoEan.Visibility = Visibility.Hidden;
                    txtCodigoSscc.Visibility = Visibility.Visible;
                    cbxEmbalagemIsCaixaCumbuca.Visibility = Visibility.Visible;
                }
                else
                {
                    lblCodigoEanSscc.Text = "Código EAN:";
                    txtCodigoEan.Visibility = Visibility.Visible;
                    txtCodigoSscc.Visibility = Visibility.Hidden;
                    cbxEmbalagemIsCaixaCumbuca.Visibility = Visibility.Hidden;
                }
                // The type and variety are chosen by id through SelectedValue. Because the combos
                // hold only active items, an inactive variety or type may find no match.
                cbTipoEmbalagem.SelectedValue = EmbalagemSelecionada.TipoEmbalagem.TipoEmbalagemId;
                cbVariedade.SelectedValue = EmbalagemSelecionada.Variedade.VariedadeId;
                cbxEmbalagemIsCaixaCumbuca.IsChecked = EmbalagemSelecionada.IsCaixaCumbuca;
                // The weight is shown as its int value, which ValidarDados accepts back unchanged.
                this.txtPeso.Text = EmbalagemSelecionada.Peso.ToString();
                this.txtCodigoEan.Text = EmbalagemSelecionada.Ean;
                this.txtEan.Text = EmbalagemSelecionada.Ean;
                this.txtCodigoSscc.Text = EmbalagemSelecionada.Sscc;
                this.cbxAtivo.IsChecked = EmbalagemSelecionada.Ativo;
                txtEan.Text = EmbalagemSelecionada.Ean;
                chkEuropa.IsChecked = EmbalagemSelecionada.Europa;
                chkUsa.IsChecked = EmbalagemSelecionada.Usa;
            }
            else
                btnPridatro.IsEnabled = false;
        }

        private void MontarDados()
        {
            // Each save starts from a new packaging, so an insert carries neither the id nor the
            // links and Pridatro data of the previous save.
            _embalagem = new Embalagem();

            if (_isUpdate && EmbalagemSelecionada != null)
            {
                _embalagem.EmbalagemId = EmbalagemSelecionada.EmbalagemId;
                // These values are not edited on this form. Copying them from the selection keeps
                // an update from dropping them, including the Pridatro data returned by btnPridatro_Click.
                _embalagem.Cores = EmbalagemSelecionada.Cores;
                _embalagem.Sacolas = EmbalagemSelecionada.Sacolas;
                _embalagem.Caixas = EmbalagemSelecionada.Caixas;
                _embalagem.Calibres = EmbalagemSelecionada.Calibres;
                _embalagem.EmbalagemPridatro = EmbalagemSelecionada.EmbalagemPridatro;
                _embalagem.EanPridatro = EmbalagemSelecionada.EanPridatro;
                _embalagem.DescricaoPridatro = EmbalagemSelecionada.DescricaoPridatro;
            }

            _embalagem.Nome = this.txtDescricao.Text;
            _embalagem.Sscc = this.txtCodigoSscc.Text;
            _embalagem.Ean = this.txtCodigoEan.Text;
            // Both EAN boxes are loaded with the same EAN (Insert clears both), and a box (CAIXA)
            // shows only txtEan. txtEan replaces the line above only when the user changed it.
            string eanCarregado = _isUpdate && EmbalagemSelecionada != null ? EmbalagemSelecionada.Ean ?? "" : "";
            if (txtEan.Text != eanCarregado)
                _embalagem.Ean =txtEan.Text;
            // ValidarDados has already refused a weight that is not a whole number in the int range.
            _embalagem.Peso = Convert.ToInt32(this.txtPeso.Text);
            _embalagem.Variedade = cbVariedade.SelectedItem as Variedade;
            _embalagem.IsCaixaCumbuca = cbxEmbalagemIsCaixaCumbuca.IsChecked.Value;
            _embalagem.TipoEmbalagem = cbTipoEmbalagem.SelectedItem as TipoEmbalagem;
            _embalagem.Ativo = cbxAtivo.IsChecked.Value;
            _embalagem.Usa = chkUsa.IsChecked.Value;
            _embalagem.Europa = chkEuropa.IsChecked.Value;
        }

        /// <summary>
        /// Shared by the Edit button and a double click on the grid. It switches to Update only
        /// when a packaging is selected.
        /// </summary>
        private void Alterar()
        {
            // Não permite alteração se nenhuma embalagem estiver selecionada

            if (EmbalagemSelecionada == null)
            {
                MessageBox.Show("Selecinone uma Embalagem", "Embalagem");
                return;
            }

            EstadoTela(State.Update);
        }

        private void dgEmbalagens_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while the grid is disabled during editing. A cleared selection passes null
            // to CarregarDados, which disables the Pridatro button.
            if (dgEmbalagens.IsEnabled)
            {
                EmbalagemSelecionada = dgEmbalagens.SelectedItem as Embalagem;
                CarregarDados();
            }
        }

        private void dgEmbalagens_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Alterar();
        }

        /// <summary>
        /// Runs after the constructor has filled the combos. The grid is loaded first so that
        /// browsing has rows to select.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ListarEmbalagens();
            EstadoTela(State.Browser);
        }

        /// <summary>
        /// Fields are checked in a fixed order and focus stops at the first missing one, without a
        /// message. The weight must be a whole number, since MontarDados converts it to int.
        /// </summary>
        private bool ValidarDados()
        {
            if (cbVariedade.SelectedItem == null)
            {
                this.cbVariedade.Focus();
                return false;
            }

            if (cbTipoEmbalagem.SelectedItem == null)
            {
                this.cbTipoEmbalagem.Focus();
                return false;
            }

            if (String.IsNullOrEmpty(this.txtDescricao.Text))
            {
                this.txtDescricao.Focus();
                return false;
            }

            int peso;
            if (String.IsNullOrEmpty(this.txtPeso.Text) || !int.TryParse(this.txtPeso.Text, out peso))
            {
                this.txtPeso.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the SSCC box and the cumbuca check box for a box type, or the EAN box otherwise. A
        /// cleared choice (null) leaves the layout as it was.
        /// </summary>
        private void cbTipoEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TipoEmbalagem embalagem = cbTipoEmbalagem.SelectedItem as TipoEmbalagem;
            if (embalagem != null)
            {
                if (embalagem.Nome.ToUpper() == "CAIXA")
                {
                    lblCodigoEanSscc.Text = "Código SSCC:";
                    txtCodigoEan.Visibility = Visibility.Hidden;
                    txtCodigoSscc.Visibility = Visibility.Visible;
                    cbxEmbalagemIsCaixaCumbuca.Visibility = Visibility.Visible;
                }
                else
                {
                    lblCodigoEanSscc.Text = "Código EAN:";
                    txtCodigoEan.Visibility = Visibility.Visible;
                    txtCodigoSscc.Visibility = Visibility.Hidden;
                    cbxEmbalagemIsCaixaCumbuca.Visibility = Visibility.Hidden;
                }
            }
        }

        private void btnPridatro_Click(object sender, RoutedEventArgs e)
        {
            // The editor is modal and receives the current selection. Its result replaces the
            // selection, and MontarDados copies the Pridatro fields from it on update.
            var editor = new EmbalagemPridatro(_embalagemSelecionada);
            editor.Owner = this;
            editor.ShowDialog();
            _embalagemSelecionada = editor.embalagem;
        }
    }
}
