/*
 * Settings window that loads the saved printer, exporter/producer and permission options into its
 * controls, lets the user edit them and writes them back to WPF.Configuracoes. The constructor
 * fills the exporter and port lists and then calls CarregarConfig. Selecting an exporter fills the
 * producer list from the cached _exportadores. Saving goes through SalvarConfig. Leaving without
 * saving asks for confirmation only when HouveMudanca sees a control that differs from the stored
 * settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor
{
    public partial class Config
    {
        /// <summary>
        /// Only active exporters, in the same order as cbExportador's items, so a combo index maps
        /// straight into this list.
        /// </summary>
        private IList<Exportador> _exportadores;
        private Produtor _produtor;
        private Exportador _exportador;
        private Usuario _usuario;

        public Config()
        {
            InitializeComponent();
            // First() throws when no user has the last login, so the window needs a saved
            // LoginUltimo that matches an existing user.
            _usuario = Fachada.Fachada.ObterTodosUsuarios().Where(x => x.Login.Equals(WPF.Configuracoes.Default.LoginUltimo)).First();

            _exportadores = Fachada.Fachada.ObterTodosExportadores().Where(x => x.Ativo).ToList();
            cbExportador.ItemsSource = _exportadores;
            tbOutros.Visibility = Visibility.Collapsed;

            // The exporter/producer block is hidden for the "produtor" login or for any user
            // linked to a producer.
            tbExportadorProdutor.Visibility = WPF.Configuracoes.Default.LoginUltimo.Equals("produtor") ||
                  _usuario.Produtor != null ? Visibility.Collapsed : Visibility.Visible;

            cbImpressoraPorta.ItemsSource = System.Enum.GetNames(typeof(ImpressoraPorta));

            CarregarConfig();
        }
        
        /// <summary>
        /// Uses SelectedIndex as a position in _exportadores, so the index must come from the list
        /// bound in the constructor; only active producers are offered.
        /// </summary>
        private void cbExportador_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cbProdutor.ItemsSource = _exportadores[cbExportador.SelectedIndex].Produtores.Where(x => x.Ativo);
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            // This check has to run before HouveMudanca, which reads ProdutorId and ExportadorId
            // from the selected items and would fail on an empty selection.
            if (cbExportador.SelectedIndex < 0 || cbProdutor.SelectedIndex < 0)
            {
                MessageBox.Show("Exportador/Produto não podem ficar em branco", "Campo não selecionado");
                return;
            }

            if (HouveMudanca())
            {
                var result = MessageBox.Show("Deseja sair sem salvar?", "Confirmação", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        private void rbPpla_Checked(object sender, RoutedEventArgs e)
        {
            lblImpressoraMetodo.Content = "PPLA";
        }

        private void rbPplb_Checked(object sender, RoutedEventArgs e)
        {
            lblImpressoraMetodo.Content = "PPLB";
        }
        
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (cbExportador.SelectedIndex < 0 || cbProdutor.SelectedIndex < 0)
            {
                MessageBox.Show("Exportador/Produto não podem ficar em branco", "Campo não selecionado");
                return;
            }

            // SalvarConfig already saves, and the second Save persists the status message as well.
            SalvarConfig();
            WPF.Configuracoes.Default.Menssagem = "Configurações Salvas";
            WPF.Configuracoes.Default.Save();

            Close();
        }

        /// <summary>
        /// Nothing here checks the port selection, so SelectedItem.ToString() assumes a port is
        /// chosen.
        /// </summary>
        private void SalvarConfig()
        {
            WPF.Configuracoes.Default.ImpressoraMetodo = lblImpressoraMetodo.Content.ToString();

            WPF.Configuracoes.Default.ImpressoraPorta = cbImpressoraPorta.SelectedItem.ToString();

            // The slider position indexes the ImpressoraVelocidade names and only the first
            // character is stored; for example, a value of 2 takes the third name and keeps its
            // first letter.
            WPF.Configuracoes.Default.ImpressoraVelocidade = System.Enum.GetNames(typeof(ImpressoraVelocidade))[System.Convert.ToInt32(sldVelocidade.Value)][0];

            WPF.Configuracoes.Default.ImpressoraDensidade = (int)sldDensidade.Value;

            _produtor = cbProdutor.SelectedItem as Produtor;
            _exportador = cbExportador.SelectedItem as Exportador;
            WPF.Configuracoes.Default.ProdutorId = _produtor.ProdutorId;
            WPF.Configuracoes.Default.ExportadorId = _exportador.ExportadorId;
            // An indeterminate (null) checkbox counts as false.
            WPF.Configuracoes.Default.PodeMudarProdutor = ckbMudarProdutor.IsChecked.GetValueOrDefault() && ckbMudarProdutor.IsChecked != null;
            WPF.Configuracoes.Default.ImprimeRomaneio = ckbRomaneio.IsChecked.GetValueOrDefault() && ckbRomaneio.IsChecked != null;

            WPF.Configuracoes.Default.Save();
        }

        private void CarregarConfig()
        {
            // The slider is placed at the position of the stored speed within the enum names.
            sldVelocidade.Value = System.Array.IndexOf(System.Enum.GetNames(typeof(ImpressoraVelocidade)), WPF.Configuracoes.Default.ImpressoraVelocidade.ToString());
            sldDensidade.Value = WPF.Configuracoes.Default.ImpressoraDensidade;
            lblImpressoraVelocidade.Content = WPF.Configuracoes.Default.ImpressoraVelocidade;


            // Any method other than "PPLA" selects PPLB. The Checked handlers fill lblImpressoraMetodo,
            // which is what gets saved.
            if (WPF.Configuracoes.Default.ImpressoraMetodo.Equals("PPLA"))
            {
                rbPpla.IsChecked = true;
            }
            else
            {
                rbPplb.IsChecked = true;
            }
            cbImpressoraPorta.SelectedItem = WPF.Configuracoes.Default.ImpressoraPorta.ToString();
            cbExportador.SelectedItem = Fachada.Fachada.ObterExportadorPorId(WPF.Configuracoes.Default.ExportadorId);
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(WPF.Configuracoes.Default.ProdutorId);
            ckbMudarProdutor.IsChecked = WPF.Configuracoes.Default.PodeMudarProdutor;
            ckbRomaneio.IsChecked = WPF.Configuracoes.Default.ImprimeRomaneio;
        }

        /// <summary>
        /// Returns true when any field differs from the stored settings, using the same conversions
        /// as SalvarConfig so that unchanged controls compare equal; it also refreshes _produtor
        /// and _exportador.
        /// </summary>
        private bool HouveMudanca()
        {
            _produtor = cbProdutor.SelectedItem as Produtor;
            _exportador = cbExportador.SelectedItem as Exportador;

            return 
                !(lblImpressoraMetodo.Content.ToString().Equals(WPF.Configuracoes.Default.ImpressoraMetodo) 
                  && cbImpressoraPorta.SelectedItem.ToString().Equals(WPF.Configuracoes.Default.ImpressoraPorta) 
                  && System.Enum.GetNames(typeof(ImpressoraVelocidade))[System.Convert.ToInt32(sldVelocidade.Value)][0] == WPF.Configuracoes.Default.ImpressoraVelocidade 
                  && (int)sldDensidade.Value == WPF.Configuracoes.Default.ImpressoraDensidade
                  && (ckbMudarProdutor.IsChecked.GetValueOrDefault() && ckbMudarProdutor.IsChecked != null) == WPF.Configuracoes.Default.PodeMudarProdutor
                  && (ckbRomaneio.IsChecked.GetValueOrDefault() && ckbRomaneio.IsChecked != null) == WPF.Configuracoes.Default.ImprimeRomaneio
                  && _produtor.ProdutorId == WPF.Configuracoes.Default.ProdutorId 
                  && _exportador.ExportadorId == WPF.Configuracoes.Default.ExportadorId);
        }

        /// <summary>
        /// The event args default to null so the method can also be called directly; unlike the
        /// saved value, the label shows the full enum name.
        /// </summary>
        private void sldVelocidade_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e = null)
        {
            lblImpressoraVelocidade.Content = System.Enum.GetNames(typeof(ImpressoraVelocidade))[System.Convert.ToInt32(sldVelocidade.Value)];
        }
    }

}
