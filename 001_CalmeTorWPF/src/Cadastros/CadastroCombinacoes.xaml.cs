/*
 * Lets the user pick a packaging (Embalagem) and link or unlink boxes, calibres, colours and bags
 * to it through pairs of lists. The constructor loads every packaging and every item of the four
 * kinds once through the Fachada facade. Choosing a packaging fills each "selected" list from the
 * packaging's own collections, and each "available" list with the items whose Embalagens
 * collection lacks that packaging. Each add or remove button edits both sides of the link, saves
 * the packaging with AtualizarEmbalagem, then rebuilds both lists of that kind, so a packaging
 * must be chosen before any button is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;

namespace CalmeTor.WPF.Cadastros
{
    public partial class CadastroCombinacoes : Window
    {
        /// <summary>
        /// Packaging chosen in cbEmbalagem, shared by every add and remove handler; it stays null
        /// until a choice is made.
        /// </summary>
        private Embalagem _embalagem;
        private IList<Embalagem> _listaEmbalagens;

        /// <summary>
        /// Full catalogues of each item kind, loaded once in the constructor and not reloaded while
        /// the window is open; every "available" filter runs over these.
        /// </summary>
        private IList<Caixa> _caixasDisponiveis;
        private IList<Calibre> _calibresDisponiveis;
        private IList<Cor> _coresDisponiveis;
        private IList<Sacola> _sacolasDisponiveis;

        public CadastroCombinacoes()
        {
            InitializeComponent();

            _listaEmbalagens = Fachada.Fachada.ObterTodasEmbalagens();
            cbEmbalagem.ItemsSource = _listaEmbalagens;

            _caixasDisponiveis = Fachada.Fachada.ObterTodasCaixas();
            _calibresDisponiveis = Fachada.Fachada.ObterTodosCalibres();
            _coresDisponiveis = Fachada.Fachada.ObterTodasCores();
            _sacolasDisponiveis = Fachada.Fachada.ObterTodasSacolas();
        }

        /// <summary>
        /// Fills all eight lists for the chosen packaging. For example, with boxes A, B and C where
        /// only A lists this packaging, the selected list shows A and the available list shows B
        /// and C.
        /// </summary>
        private void cbEmbalagem_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            _embalagem = cbEmbalagem.SelectedItem as Embalagem;

            // When the selection is cleared the cast gives null, and the lists keep showing the
            // previous packaging's items.
            if(_embalagem != null)
            {
                lstCaixasSelecionadas.ItemsSource = _embalagem.Caixas;
                lstCalibresSelecionados.ItemsSource = _embalagem.Calibres;
                lstCoresSelecionadas.ItemsSource = _embalagem.Cores;
                lstSacolasSelecionadas.ItemsSource = _embalagem.Sacolas;

                // Where is deferred, so the filter runs when the list enumerates it, and it reads
                // _embalagem at that moment because the lambda captures the field rather than its
                // current value.
                lstCaixasDisponiveis.ItemsSource = _caixasDisponiveis.Where(caixa => !caixa.Embalagens.Contains(_embalagem));
                lstCalibresDisponiveis.ItemsSource = _calibresDisponiveis.Where(calibre => !calibre.Embalagens.Contains(_embalagem));
                lstCoresDisponiveis.ItemsSource = _coresDisponiveis.Where(cor => !cor.Embalagens.Contains(_embalagem));
                lstSacolasDisponiveis.ItemsSource = _sacolasDisponiveis.Where(sacola => !sacola.Embalagens.Contains(_embalagem));
            }
        }

        /// <summary>
        /// Moves the box chosen in the available list into the selected list, linking it to the
        /// current packaging.
        /// </summary>
        private void btnAdicionarCaixa_Click(object sender, RoutedEventArgs e)
        {
            var caixa = lstCaixasDisponiveis.SelectedItem as Caixa;

            if(caixa != null)
            {
                // Both sides of the link are updated because the available filter reads the box's
                // own Embalagens; without this line the box would still appear as available after
                // being added.
                caixa.Embalagens.Add(_embalagem);
                _embalagem.Caixas.Add(caixa);

                // Saved before the lists are refreshed. Only the packaging object is passed to the
                // facade.
                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                // Clearing ItemsSource first makes the list drop its items and enumerate again;
                // assigning the same collection reference alone would leave the property
                // unchanged, so the new box would not appear.
                lstCaixasSelecionadas.ItemsSource = null;
                lstCaixasSelecionadas.ItemsSource = _embalagem.Caixas;
                lstCaixasDisponiveis.ItemsSource = null;
                lstCaixasDisponiveis.ItemsSource = _caixasDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Caixa!");
        }

        /// <summary>
        /// Mirror of the add handler: it takes the box from the selected list, removes the link on
        /// both sides, saves, and rebuilds both lists, so the box returns to the available list.
        /// </summary>
        private void btnExluirCaixa_Click(object sender, RoutedEventArgs e)
        {
            var caixa = lstCaixasSelecionadas.SelectedItem as Caixa;

            if(caixa != null)
            {
                caixa.Embalagens.Remove(_embalagem);
                _embalagem.Caixas.Remove(caixa);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstCaixasSelecionadas.ItemsSource = null;
                lstCaixasSelecionadas.ItemsSource = _embalagem.Caixas;
                lstCaixasDisponiveis.ItemsSource = null;
                lstCaixasDisponiveis.ItemsSource = _caixasDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Caixa!");
        }

        /// <summary>
        /// Same steps as the box add handler, applied to calibres and their two lists.
        /// </summary>
        private void btnAdicionarCalibre_Click(object sender, RoutedEventArgs e)
        {
            var calibre = lstCalibresDisponiveis.SelectedItem as Calibre;

            if (calibre != null)
            {
                calibre.Embalagens.Add(_embalagem);
                _embalagem.Calibres.Add(calibre);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstCalibresSelecionados.ItemsSource = null;
                lstCalibresSelecionados.ItemsSource = _embalagem.Calibres;
                lstCalibresDisponiveis.ItemsSource = null;
                lstCalibresDisponiveis.ItemsSource = _calibresDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione um Calibre!");
        }

        /// <summary>
        /// Same steps as the box remove handler, for calibres.
        /// </summary>
        private void btnExluirCalibre_Click(object sender, RoutedEventArgs e)
        {
            var calibre = lstCalibresSelecionados.SelectedItem as Calibre;

            if(calibre != null)
            {
                calibre.Embalagens.Remove(_embalagem);
                _embalagem.Calibres.Remove(calibre);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstCalibresSelecionados.ItemsSource = null;
                lstCalibresSelecionados.ItemsSource = _embalagem.Calibres;
                lstCalibresDisponiveis.ItemsSource = null;
                lstCalibresDisponiveis.ItemsSource = _calibresDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione um Calibre!");
        }

        /// <summary>
        /// Same steps as the box add handler, for colours.
        /// </summary>
        private void btnAdicionarCor_Click(object sender, RoutedEventArgs e)
        {
            var cor = lstCoresDisponiveis.SelectedItem as Cor;

            if (cor != null)
            {
                cor.Embalagens.Add(_embalagem);
                _embalagem.Cores.Add(cor);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstCoresSelecionadas.ItemsSource = null;
                lstCoresSelecionadas.ItemsSource = _embalagem.Cores;
                lstCoresDisponiveis.ItemsSource = null;
                lstCoresDisponiveis.ItemsSource = _coresDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Cor!");
        }

        /// <summary>
        /// Same steps as the box remove handler, for colours.
        /// </summary>
        private void btnExluirCor_Click(object sender, RoutedEventArgs e)
        {
            var cor = lstCoresSelecionadas.SelectedItem as Cor;

            if (cor != null)
            {
                cor.Embalagens.Remove(_embalagem);
                _embalagem.Cores.Remove(cor);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstCoresSelecionadas.ItemsSource = null;
                lstCoresSelecionadas.ItemsSource = _embalagem.Cores;
                lstCoresDisponiveis.ItemsSource = null;
                lstCoresDisponiveis.ItemsSource = _coresDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Cor!");
        }

        /// <summary>
        /// Same steps as the box add handler, for bags.
        /// </summary>
        private void btnAdicionarSacola_Click(object sender, RoutedEventArgs e)
        {
            var sacola = lstSacolasDisponiveis.SelectedItem as Sacola;

            if (sacola != null)
            {
                sacola.Embalagens.Add(_embalagem);
                _embalagem.Sacolas.Add(sacola);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstSacolasSelecionadas.ItemsSource = null;
                lstSacolasSelecionadas.ItemsSource = _embalagem.Sacolas;
                lstSacolasDisponiveis.ItemsSource = null;
                lstSacolasDisponiveis.ItemsSource = _sacolasDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Sacola!");
        }

        /// <summary>
        /// Same steps as the box remove handler, for bags.
        /// </summary>
        private void btnExluirSacola_Click(object sender, RoutedEventArgs e)
        {
            var sacola = lstSacolasSelecionadas.SelectedItem as Sacola;

            if (sacola != null)
            {
                sacola.Embalagens.Remove(_embalagem);
                _embalagem.Sacolas.Remove(sacola);

                Fachada.Fachada.AtualizarEmbalagem(_embalagem);

                lstSacolasSelecionadas.ItemsSource = null;
                lstSacolasSelecionadas.ItemsSource = _embalagem.Sacolas;
                lstSacolasDisponiveis.ItemsSource = null;
                lstSacolasDisponiveis.ItemsSource = _sacolasDisponiveis.Where(x => !x.Embalagens.Contains(_embalagem));
            }
            else
                MessageBox.Show("Selecione uma Sacola!");
        }

        /// <summary>
        /// Only closes the window. Each change has already been saved by its own button, so nothing
        /// is written here.
        /// </summary>
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
