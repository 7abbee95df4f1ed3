/*
 * Window for the Selvitro/Maxima cumbuca label, where the user picks producer, GGN, 500 g
 * packaging, harvest date, margin and logo position. The constructor chooses the title and logo
 * from its argument. Window_Loaded fills the lists and restores the saved producer, margin and
 * logo orientation. Picking a producer fills its GGN list. The harvest date is checked against
 * Trava. Printing requires packaging, GGN and date, then stores the margin and logo position in
 * the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Enumeradores;
using Orientacao = CalmeTor.Impressora.Enumeradores.Orientacao;

namespace CalmeTor.WPF.Etiquetas.Cumbuca
{
    /// <summary>
    /// Interaction logic for EtiquetaSelviTroMaximaV.xaml
    /// </summary>
    public partial class EtiquetaSelviTroMaximaV
    {
        private IList<Produtor> _listProdutores;
        private IList<Embalagem> _embalagens;

        /// <summary>
        /// Tipo picks the title suffix and logo. Only "Selvitro" and "Maxima" are recognised; any
        /// other value leaves the base title and no image, and a null Tipo throws.
        /// </summary>
        public EtiquetaSelviTroMaximaV(string Tipo)
        {
            InitializeComponent();

            if (Tipo.Equals("Selvitro"))
            {
                Title += "Selvitro Gold";
                image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/selvitro_vertical.png"));
            }
            if (Tipo.Equals("Maxima"))
            {
                Title += "Maxima";
                image1.Source = new BitmapImage(new Uri("pack://application:,,,/CalmeTor;component/Images/maxima_vertical.png"));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only active producers, and only packaging that is active, weighs 500 and has an EAN,
            // sorted by variety name.
            _listProdutores = Fachada.Fachada.ObterTodosProdutores().Where(x => x.Ativo).ToList();
            _embalagens = Fachada.Fachada.ObterTodasEmbalagens().Where(x => x.Peso == 500 && x.Ativo && !string.IsNullOrEmpty(x.Ean)).OrderBy(x => x.Variedade.Nome).ToList();

            cbProdutor.ItemsSource = _listProdutores;
            cbProdutor.SelectedItem = Fachada.Fachada.ObterProdutorPorId(Configuracoes.Default.ProdutorId);
            // The producer can be changed only when the setting allows it or the last login is
            // "tecnico"; otherwise the combo ignores clicks and focus.
            cbProdutor.IsHitTestVisible = cbProdutor.Focusable =
                Configuracoes.Default.PodeMudarProdutor || Configuracoes.Default.LoginUltimo.Equals("tecnico");
            cbEmbalagem.ItemsSource = _embalagens;
            dtColheita.SelectedDate = DateTime.Today;
            sldMargem.Value = Margens.Default.CumbucaCopacana;

            // A stored orientation other than these two leaves both radio buttons unchecked.
            radBaixo.IsChecked = Configuracoes.Default.SelvitroMaximaPosicaoLogo == Orientacao.MirroredRotate270;
            radCima.IsChecked = Configuracoes.Default.SelvitroMaximaPosicaoLogo == Orientacao.HorarioDegrees90;
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cbProdutor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            // Clearing the producer clears the GGN list.
            cbGgn.ItemsSource = 
                produtor != null ? 
                    produtor.Ggns : null;
        }

        private void cbGgn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ggn = cbGgn.SelectedItem as Ggn;
        }

        private void dtColheita_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var produtor = cbProdutor.SelectedItem as Produtor;
            // The date is checked only when a producer with an exporter is selected and a date is
            // set; the null assigned on rejection raises this handler again and falls through.
            if (produtor != null && produtor.Exportador != null)
            {
                if (dtColheita.SelectedDate != null)
                {
                    if (Trava.DataValida(dtColheita.SelectedDate.Value.Date))
                    {
                        return;
                    }

                    MessageBox.Show("Data inválida para esta versão", "CalmeTor");
                    dtColheita.SelectedDate = null;
                }
            }
        }
        
        private void cbEmbalagem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var embalagem = cbEmbalagem.SelectedItem as Embalagem;

            if (embalagem != null)
            {
                var variedade = embalagem.Variedade.Nome.Split('/');
                var imagem = variedade.Length > 1 ? variedade[1] : variedade[0];
                var eanCompleto = embalagem.Ean != null && embalagem.Ean.Length >= 12;
            }
        }
        
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The margin is saved to Margens at once, while the logo position is only assigned to
            // Configuracoes here.
            if (ChecarDados())
            {
                Margens.Default.CumbucaCopacana = Convert.ToInt32(sldMargem.Value);
                Margens.Default.Save();

                Configuracoes.Default.SelvitroMaximaPosicaoLogo = 
                    (bool)radCima.IsChecked ? 
                    Orientacao.HorarioDegrees90 : Orientacao.MirroredRotate270;
            }
            else
            {
                MessageBox.Show("Verifique se todos os campos estão preenchidos!", "CalmeTor");
            }
        }
        

        private bool ChecarDados()
        {
            // The producer is not checked; loading and the SelectionChanged handler keep the GGN
            // list tied to the current producer.
            return cbEmbalagem.SelectedItem != null 
                && cbGgn.SelectedItem != null
                && dtColheita.SelectedDate != null;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // The producer and margin stay as they are, so repeated labels keep the same source.
            cbEmbalagem.SelectedIndex = -1;
            cbGgn.SelectedIndex = -1;
            dtColheita.SelectedDate = null;
        }

        private void btnMenosMargem_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves the margin by one unit, within the slider's own limits.
            sldMargem.Value--;
        }

        private void btnMaisMargem_Click(object sender, RoutedEventArgs e)
        {
            sldMargem.Value++;
        }
    }
}
