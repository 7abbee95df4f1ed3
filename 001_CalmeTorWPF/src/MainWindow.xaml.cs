/*
 * Serves as the main window of the label-printing application. The constructor reads the last
 * saved login, loads that user through the facade, and asks the application to shut down when a
 * "produtor" login lacks an exporter or producer id. It then shows or collapses menu entries by
 * login, by the user's producer and by that producer's exporter. Most menu handlers open a modal
 * child window owned by this window, and the settings and about dialogs refresh the status bar
 * when they close. Backup and database update share one flow: pick a folder, build a per-day file
 * name, confirm before overwriting, archive CalmeTor.db from the application folder, then offer to
 * show the result in Explorer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.IO;

using System.Diagnostics;
using System.Reflection;

using CalmeTor.WPF.Cadastros;


using CalmeTor.WPF.Etiquetas.Manga;
using CalmeTor.WPF.Etiquetas.Pallet;
using CalmeTor.WPF.Etiquetas.Cumbuca;
using CalmeTor.WPF.Ajuda;
using Ionic.Zip;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.WPF.Etiquetas.Caixa;
using CalmeTor.WPF.Manutencao;


namespace CalmeTor.WPF
{
    /// <summary>
    /// Interação lógica para MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {

        /// <summary>
        /// User loaded once in the constructor for the last saved login; its Produtor and that
        /// producer's exporter decide which menus are shown, and it is not reloaded afterwards.
        /// </summary>
        private Usuario _usuario;
        public MainWindow()
        {
            InitializeComponent();
            LoadStatusBar();
            // Runs after LoadStatusBar, so the status bar shows the login from the settings
            // whatever this lookup returns.
            _usuario = Fachada.Fachada.ObterUsuarioPorLogin(Configuracoes.Default.LoginUltimo);
            // A "produtor" login needs both ExportadorId and ProdutorId set; if either is 0 the
            // user is told to ask support and shutdown is requested.
            if (Configuracoes.Default.LoginUltimo.Equals("produtor") &&
                (Configuracoes.Default.ExportadorId == 0 || Configuracoes.Default.ProdutorId == 0))
            {
                MessageBox.Show("Exportador/Produtor não definido.\nSolicite configuração ao suporte.", "Erro de Importador/Produtor");
                // Shutdown is only requested here, and the constructor still continues with the
                // visibility setup below.
                Application.Current.Shutdown();
            }
            // Logins treated as support accounts; they are the only ones that get the manga menu
            // and the pumpkin box label.
            var filtroUsuarioSuporte = new[] { "tecnico", "braledor" };

            // Compares the saved login with the support logins by exact string equality, so a
            // login differing only in letter case does not match.
            MnEtqManga.Visibility = EtqCxAbobora.Visibility = filtroUsuarioSuporte.Contains(Configuracoes.Default.LoginUltimo) ? Visibility.Visible : Visibility.Collapsed;

            // Register and maintenance menus are collapsed for the "produtor" login and for any
            // user linked to a producer; every other login sees them.
            MnCadastros.Visibility = MnManutencao.Visibility =
                Configuracoes.Default.LoginUltimo.Equals("produtor") || _usuario.Produtor != null ? Visibility.Collapsed : Visibility.Visible;

            // Set after LoadStatusBar has cleared the message, so the welcome text is what the
            // setting holds once the window is built.
            Configuracoes.Default.Menssagem = "Seja bem vindo";


            // This label entry shows for users whose producer's exporter has the given sigla, or
            // whose Nome (not the saved login, unlike the check above) is one of the support
            // names.
            EtqCbSelviTroGoldGP2015_2.Visibility =
                (
                (_usuario.Produtor != null && _usuario.Produtor.Exportador.Sigla.Equals("CAJ")) ||
                 filtroUsuarioSuporte.Contains(_usuario.Nome)) ?
                Visibility.Visible : Visibility.Collapsed;

        }


        /// <summary>
        /// Carrega as informações da StatusBar.
        /// </summary>
        public void LoadStatusBar()
        {
            // Copies printer port, printer method and login from the settings into the status bar;
            // it is rerun after the settings and about dialogs so changes show without a restart.
            PrinterPort.Text = Configuracoes.Default.ImpressoraPorta;
            PrinterMethod.Text = Configuracoes.Default.ImpressoraMetodo;
            UserLogin.Text = Configuracoes.Default.LoginUltimo;
            // Clearing Menssagem on each reload means any message set elsewhere lasts only until
            // the next status bar refresh.
            Configuracoes.Default.Menssagem = null;
        }



        #region Menu

        private void MnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application from the menu, not only this window.
            Application.Current.Shutdown();
        }

        private void MnConfig_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the settings dialog closes, so LoadStatusBar below reads the
            // values as that dialog left them.
            Window w = new Config();
            w.Owner = this;
            w.ShowDialog();
            LoadStatusBar();
        }

        private void MnHelpAbout_Click(object sender, RoutedEventArgs e)
        {
            // The status bar is reloaded after the about window closes too, running the same
            // refresh as after the settings dialog.
            Window w = new Sobre();
            w.Owner = this;
            w.ShowDialog();
            LoadStatusBar();
        }


        private void EtqCxEspecialBrix_Click(object sender, RoutedEventArgs e)
        {
            // Every label and register handler follows this pattern: create the window, set Owner
            // to this window so it stays above it and minimizes with it, then ShowDialog to block
            // until it closes.
            var etiq = new EtiquetaEspecialBrix();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCxEuropaNova_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaEuropaNova();
            etiq.Owner = this;
            etiq.ShowDialog();
        }


        private void EtqCxEstadosUnidosNovo_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaEstadosUnidos();
            etiq.Owner = this;
            etiq.ShowDialog();
        }


        /// <summary>
        /// Chama a janela cadastro de Caixa.
        /// </summary>
        private void cdCaixa_Click(object sender, RoutedEventArgs e)
        {
            // Register windows are opened modally and nothing in this window, including the status
            // bar, is refreshed after they close.
            var cadastroCaixa = new CadastroCaixa();
            cadastroCaixa.Owner = this;
            cadastroCaixa.ShowDialog();
        }


        /// <summary>
        /// Chama a janela cadastro de Calibre.
        /// </summary>
        private void cdCalibre_Click(object sender, RoutedEventArgs e)
        {
            var cadastroCalibre = new CadastroCalibre();
            cadastroCalibre.Owner = this;
            cadastroCalibre.ShowDialog();
        }

        private void cdCor_Click(object sender, RoutedEventArgs e)
        {
            var cadastroCor = new CadastroCor();
            cadastroCor.Owner = this;
            cadastroCor.ShowDialog();
        }

        private void cdEmbalagem_Click(object sender, RoutedEventArgs e)
        {
            var cadastroEmbalagem = new CadastroEmbalagem();
            cadastroEmbalagem.Owner = this;
            cadastroEmbalagem.ShowDialog();
        }


        /// <summary>
        /// Chama a janela cadastro de Variedade.
        /// </summary>
        private void cdVariedades_Click(object sender, RoutedEventArgs e)
        {
            var cadastroVariedade = new CadastroVariedade();
            cadastroVariedade.Owner = this;
            cadastroVariedade.ShowDialog();
        }

        /// <summary>
        /// Chama a janela cadastro de Sacola.
        /// </summary>
        private void cdSacola_Click(object sender, RoutedEventArgs e)
        {
            var cadastroSacola = new CadastroSacola();
            cadastroSacola.Owner = this;
            cadastroSacola.ShowDialog();
        }


        private void cdUsuario_Click(object sender, RoutedEventArgs e)
        {
            // User edits made in this window are not read back into _usuario, which keeps the user
            // loaded at startup until the application restarts.
            var cadastroUsuario = new CadastroUsuario();
            cadastroUsuario.Owner = this;
            cadastroUsuario.ShowDialog();
        }

        /// <summary>
        /// Chama a janela cadastro de Exportador.
        /// </summary>
        private void cdExportadores_Click(object sender, RoutedEventArgs e)
        {
            var cadastroExportador = new CadastroExportador();
            cadastroExportador.Owner = this;
            cadastroExportador.ShowDialog();
        }


        /// <summary>
        /// Chama a janela cadastro de Importador.
        /// </summary>
        private void cdImportadores_Click(object sender, RoutedEventArgs e)
        {
            var cadastroImportador = new CadastroImportador();
            cadastroImportador.Owner = this;
            cadastroImportador.ShowDialog();
        }

        private void cdCombinacoes_Click(object sender, RoutedEventArgs e)
        {
            var cadastroCombinacoes = new CadastroCombinacoes();
            cadastroCombinacoes.Owner = this;
            cadastroCombinacoes.ShowDialog();
        }

        private void cdProdutores_Click(object sender, RoutedEventArgs e)
        {
            var cadastroProdutor = new CadastroProdutor();
            cadastroProdutor.Owner = this;
            cadastroProdutor.ShowDialog();
        }

        private void cdProdutos_Click(object sender, RoutedEventArgs e)
        {
            var cadastroProduto = new CadastroProduto();
            cadastroProduto.Owner = this;
            cadastroProduto.ShowDialog();
        }

        

        #endregion

        #region Manutenção

        private void MnManuImporta_Click(object sender, RoutedEventArgs e)
        {
            // Data import runs in its own modal window; this window reloads neither its menus nor
            // its status bar afterwards.
            Window w = new ImportaDados();
            w.Owner = this;
            w.ShowDialog();
        }

        private void MnCalendarioL_Click(object sender, RoutedEventArgs e)
        {
            // Like the other maintenance entries, this window is reachable only when the
            // constructor left the maintenance menu visible.
            var manuCampoCalendarioL = new CalendarioL();
            manuCampoCalendarioL.Owner = this;
            manuCampoCalendarioL.ShowDialog();
        }

      

        #endregion

        #region Backup
        /// <summary>
        /// Cria o executável de atualização
        /// </summary>
        private bool sfxfile(string sfxFileToCreate)
        {
            // Builds a self-extracting executable holding only CalmeTor.db from the application's
            // base folder and returns true on success; any exception while adding or saving is
            // shown and turns into false, so the caller skips its success messages, and the using
            // block disposes the ZipFile on every path.
            using (ZipFile zip = new ZipFile())
            {

                // add the banco de dados, no directory path
                try
                {
                    // The empty directory path puts CalmeTor.db at the root of the archive, so it
                    // extracts straight into the target folder.
                    zip.AddFile(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CalmeTor.db"), "");


                    //============ Configurações sfx
                    SelfExtractorSaveOptions sfxOptions = new SelfExtractorSaveOptions();
                    // A windowed self-extractor, and with Quiet false the user sees the extraction
                    // dialog instead of a silent unpack.
                    sfxOptions.Flavor = SelfExtractorFlavor.WinFormsApplication; // GUI
                    sfxOptions.Quiet = false;
                    sfxOptions.Copyright = "(c) 2012 BraleDor";
                    // Extraction defaults to this folder and replaces an existing CalmeTor.db
                    // there without asking, which is how the packaged database takes the place of
                    // the one on the target machine.
                    sfxOptions.DefaultExtractDirectory = @"c:\CalmeTor\";
                    sfxOptions.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                    // Both file version and description take the running assembly's version, so
                    // the package records the version of the program that built it.
                    sfxOptions.FileVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    sfxOptions.Description = "Atualização Banco de dados CalmeTor " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    sfxOptions.SfxExeWindowTitle = "Atualização CalmeTor";

                    // Salava o sfx
                    zip.SaveSelfExtractor(sfxFileToCreate, sfxOptions);

                }
                catch (Exception ex)
                {
                    // Concatenating ex rather than ex.Message shows the full exception text, type
                    // and stack trace included.
                    MessageBox.Show("Erro na compactação: " + ex, "Erro");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Compacta o banco de dados (Backup)
        /// </summary>
        private bool zipfile(string filename)
        {
            //Backup = Compacta
            using (ZipFile zip = new ZipFile())
            {
                // add the banco de dados, no directory path
                try
                {
                    // Same database file as the update package, stored at the archive root; the
                    // comment records the login that made the backup and the assembly version, for
                    // whoever restores it later.
                    zip.AddFile(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CalmeTor.db"), "");
                    zip.Comment = "Backup efetuado por: " + Configuracoes.Default.LoginUltimo + "\n";
                    zip.Comment += "Versao: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    //Salva o arquivo
                    zip.Save(@filename);
                }
                catch (Exception ex)
                {
                    // A failure is reported here and returns false, and the caller then shows no
                    // success message and does not offer to open the folder.
                    MessageBox.Show("Erro na compactação: " + ex, "Erro");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Menu "Manutenção->Backup"
        /// </summary>
        private void MnManuBackup_Click(object sender, RoutedEventArgs e)
        {
            // WinForms folder picker used from WPF; with RootFolder set to MyComputer any drive
            // can be chosen.
            System.Windows.Forms.FolderBrowserDialog browse = new System.Windows.Forms.FolderBrowserDialog();
            browse.Description = "Selecione uma pasta para salvar o backup";
            browse.RootFolder = Environment.SpecialFolder.MyComputer;

            // Stays true if the dialog is cancelled, but the success messages sit inside the OK
            // branch, so nothing is shown then.
            bool success = true;
            if (browse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                // The name holds today's date as ddMMyy, six digits between "backup" and ".zip",
                // so there is one backup name per day and a second backup that day hits the
                // overwrite prompt below.
                var filename = Path.Combine(browse.SelectedPath, "backup" + DateTime.Today.ToString("ddMMyy") + ".zip");
                if (File.Exists(filename))
                {
                    // Answering No sets success to false, so the existing file is kept and no
                    // success message is shown.
                    var opt = MessageBox.Show("Já existe backup. Deseja sobrescrever?", "Backup", MessageBoxButton.YesNo);
                    if (opt == System.Windows.MessageBoxResult.Yes)
                    {
                        success = zipfile(@filename);
                    }
                    else
                    {
                        success = false;
                    }
                }
                else
                {
                    success = zipfile(@filename);
                }
                if (success)
                {
                    MessageBox.Show("Efetuado em " + filename, "Backup efetuado");
                    var rst = MessageBox.Show("Abrir pasta do backup?", "Backup", MessageBoxButton.YesNo);
                    if (rst == System.Windows.MessageBoxResult.Yes)
                    {
                        // explorer.exe with "/select," opens the folder with the backup file
                        // highlighted; quoting the path keeps folder names with spaces as one
                        // argument.
                        Process process = new Process();
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.FileName = "explorer.exe";
                        startInfo.Arguments = "/select,\"" + filename + "\"";
                        process.StartInfo = startInfo;
                        process.Start();
                    }
                }
            }
        }
        #endregion

        #region Etiqueta Cumbuca
        private void EtqCbSelviTroGold_Click(object sender, RoutedEventArgs e)
        {
            // One window serves both the Selvitro and the Maxima labels, and only the string
            // passed in differs.
            var etiq = new EtiquetaSelviTroMaxima("Selvitro");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqPalletEuropaEstadosUnidos_Click(object sender, RoutedEventArgs e)
        {
            // Pallet labels are opened the same way as the box labels, with no argument passed to
            // the window.
            var etiq = new EtiquetaPalletEuropaEstadosUnidos();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqPalletEuropaEstadosUnidosReduzida_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaPalletEuropaEstadosUnidosReduzida();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqPalletComplementoEstadosUnidos_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaPalletComplementoUsa();
            etiq.Owner = this;
            etiq.ShowDialog();
        }


        private void EtqCbDansk_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaDansk();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbComplementoAlletra_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaComplementoAlletra();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbMaxima_Click(object sender, RoutedEventArgs e)
        {
            // This is the same window as the Selvitro label, called with "Maxima".
            var etiq = new EtiquetaSelviTroMaxima("Maxima");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbPridatro_Click(object sender, RoutedEventArgs e)
        {
            // Older Pridatro label; the newer one has its own class and handler further down.
            var etiq = new EtiquetaPridatro();
            etiq.Owner = this;
            etiq.ShowDialog();
        }
        #endregion

        #region Manga

        /// <summary>
        /// Although it sits in the Manga region, this handler builds the database update
        /// executable; its flow mirrors the backup handler but calls sfxfile instead of zipfile.
        /// </summary>
        private void MnAtualizacaoBanco_Click(object sender, RoutedEventArgs e)
        {

            System.Windows.Forms.FolderBrowserDialog browse = new System.Windows.Forms.FolderBrowserDialog();
            browse.Description = "Selecione uma pasta para salvar a atualização";
            browse.RootFolder = Environment.SpecialFolder.MyComputer;

            bool success = true;
            if (browse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {


                // The extension is .exe because sfxfile writes a self-extracting executable; with
                // the ddMMyy date there is one name per day, and a second one that day asks before
                // overwriting.
                var filename = Path.Combine(browse.SelectedPath, "Atualizacao-" + DateTime.Today.ToString("ddMMyy") + ".exe");
                if (File.Exists(filename))
                {
                    var opt = MessageBox.Show("Já existe uma Atualização. Deseja sobrescrever?", "Atualização", MessageBoxButton.YesNo);
                    if (opt == System.Windows.MessageBoxResult.Yes)
                    {
                        success = sfxfile(@filename);
                    }
                    else
                    {
                        // Declining the overwrite keeps the existing executable and skips the
                        // success messages and the Explorer prompt.
                        success = false;
                    }
                }
                else
                {
                    success = sfxfile(@filename);
                }
                if (success)
                {
                    MessageBox.Show("Efetuado em " + filename, "Atualização efetuada");
                    var rst = MessageBox.Show("Abrir pasta da atualização?", "Atualização", MessageBoxButton.YesNo);
                    if (rst == System.Windows.MessageBoxResult.Yes)
                    {
                        // Opens Explorer with the new update executable selected, in the same way
                        // as after a backup.
                        Process process = new Process();
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.FileName = "explorer.exe";
                        startInfo.Arguments = "/select,\"" + filename + "\"";
                        process.StartInfo = startInfo;
                        process.Start();
                    }
                }
            }

        }

        private void EtqComplementoManga_Click(object sender, RoutedEventArgs e)
        {
            // Reached through the manga menu, which the constructor shows only to the support
            // logins.
            var etiq = new EtiquetaComplementoManga();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqExportadorManga_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaExportador();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbAlletra_Click(object sender, RoutedEventArgs e)
        {
            var etiq = new EtiquetaAlletra();
            etiq.Owner = this;
            etiq.ShowDialog();
        }
        #endregion

        #region Caixa Abobora


        private void EtqCxAbobora_Click(object sender, RoutedEventArgs e)
        {
            // Reached through EtqCxAbobora, which the constructor shows only for the support
            // logins.
            var etiq = new EtiquetaAbobora();
            etiq.Owner = this;
            etiq.ShowDialog();
        }
        #endregion

        #region Cumbuca Vertical

        /// <summary>
        /// Vertical
        /// </summary>
        private void EtqCbSelviTroGoldVertical_Click(object sender, RoutedEventArgs e)
        {
            // One vertical window serves both labels, and the string passed in selects Selvitro
            // or Maxima.
            var etiq = new CalmeTor.WPF.Etiquetas.Cumbuca.EtiquetaSelvitroMaximaVertical("Selvitro");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        /// <summary>
        /// Vertical
        /// </summary>
        private void EtqMaximaVertical_Click(object sender, RoutedEventArgs e)
        {
            // Same vertical window class as the handler above, started with "Maxima" instead of
            // "Selvitro".
            var etiq = new CalmeTor.WPF.Etiquetas.Cumbuca.EtiquetaSelvitroMaximaVertical("Maxima");
            etiq.Owner = this;
            etiq.ShowDialog();
        }
        #endregion

        private void EtqCbAlletraNova_Click(object sender, RoutedEventArgs e)
        {
            // Newer Alletra label in its own window class, separate from the one opened by
            // EtqCbAlletra_Click.
            var etiq = new EtiquetaAlletraNova();
            etiq.Owner = this;
            etiq.ShowDialog();

        }

        private void EtqCbSelviTroGoldGP_Click(object sender, RoutedEventArgs e)
        {
            // GP variant of the vertical window, started with "Selvitro"; no handler here opens it
            // with "Maxima".
            var etiq = new EtiquetaSelvitroMaximaVerticalGP("Selvitro");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbPridatroNova_OnClick(object sender, RoutedEventArgs e)
        {
            // Newer Pridatro label class, opened alongside the older EtiquetaPridatro, which has
            // its own menu entry.
            EtiquetaPridatroNova etiq = new EtiquetaPridatroNova();
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqMaximaVertical2015_OnClick(object sender, RoutedEventArgs e)
        {

            // This is a different class from the Selvitro 2015 label below, even though the menu
            // names are alike.
            var etiq = new EtiquetaSelvitroMaximaVerticalGP2015("Maxima");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbSelviTroGoldGP2015_OnClick(object sender, RoutedEventArgs e)
        {
            // The Selvitro 2015 label uses its own class, while the Maxima 2015 entry above uses
            // EtiquetaSelvitroMaximaVerticalGP2015.
            var etiq = new EtiquetaSelvitroVerticalGP2015("Selvitro");
            etiq.Owner = this;
            etiq.ShowDialog();
        }

        private void EtqCbSelviTroGoldGP2015_2_OnClick(object sender, RoutedEventArgs e)
        {
            // Its menu item, EtqCbSelviTroGoldGP2015_2, is shown only for the matching exporter
            // sigla or for the support names checked in the constructor.
            var etiq = new EtiquetaSelvitroVerticalGP20152("Selvitro");
            etiq.Owner = this;
            etiq.ShowDialog();
        }
    }
}
