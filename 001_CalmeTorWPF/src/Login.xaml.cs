/*
 * Login window that first guards start-up and then authenticates. The constructor counts processes
 * with this process's name and stops when another one is running. It then asks the facade to check
 * the database version against VERSAOBD before building the UI. On login, a date check must pass
 * unless the login is "suporte". The credentials then go to AuthManager, and the matching user's
 * producer settings are saved before the main window opens modally.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;

namespace CalmeTor.WPF
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login
    {
        /// <summary>
        /// Database version this build requires; passed to ChecaVersaoBd at start-up.
        /// </summary>
        private const int VERSAOBD = 2;

        public Login()
        {
            var processName = Process.GetCurrentProcess().ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            // The count includes this process, so 2 means one other instance is running; the user
            // is told, and the new one exits before building its UI.
            if (processesByName.Length == 2)
            {
                MessageBox.Show("Esta aplicação já está em execução!", processName, MessageBoxButton.OK);
                Application.Current.Shutdown();
                return;
            }
            //até 2 cliques
            if (processesByName.Length > 2)
            {
                Application.Current.Shutdown();
                return;
            }
            ///Testa versão do banco
            var check = Fachada.Fachada.ChecaVersaoBd(VERSAOBD);
            // InitializeComponent runs only after the version check passes, so on a mismatch the
            // window is never built before shutdown.
            if(check == true)
            {
                InitializeComponent();
                tboxLogin.Focus();
            }
            else
            {
                MessageBox.Show("Versão do banco diferente da requerida", "ERRO", MessageBoxButton.OK);
                Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Called with no argument, it locks the form while authenticating; passing true unlocks it
        /// after a failed login.
        /// </summary>
        private void BloquearDesbloquear(bool ativo = false)
        {
            tboxLogin.IsReadOnly = !ativo;
            pboxSenha.IsEnabled = ativo;
            btnLogar.IsEnabled = ativo;
            btnSair.IsEnabled = ativo;
        }

        private void btnLogar_Click(object sender, RoutedEventArgs e)
        {
            if (Trava.DataValida(DateTime.Today) || tboxLogin.Text.Trim().Equals("suporte"))
            {
                BloquearDesbloquear();
                if (AuthManager.Validates(tboxLogin.Text.Trim(), pboxSenha.Password))
                {
                    // Recupera o usuário correspondente ao login
                    var usuario =
                        Fachada.Fachada.ObterTodosUsuarios().Where(x => x.Login.Equals(tboxLogin.Text.Trim())).First();
                    Configuracoes.Default.LoginUltimo = tboxLogin.Text.Trim();
                    // Producer, exporter and permission settings are overwritten only when the
                    // user has a producer; otherwise the saved values stay.
                    if (usuario.Produtor != null)
                    {
                        Configuracoes.Default.ProdutorId = usuario.Produtor.ProdutorId;
                        Configuracoes.Default.ExportadorId = usuario.Produtor.Exportador.ExportadorId;
                        Configuracoes.Default.PodeMudarProdutor = usuario.MudaProdutor;
                    }
                    Configuracoes.Default.Save();
                    // The login window is hidden while the main window runs modally, and it closes
                    // once that window returns.
                    this.ShowInTaskbar = false;
                    Hide();
                    var main = new MainWindow();
                    main.ShowDialog();
                    Close();
                }
                else
                {
                    BloquearDesbloquear(true);
                    MessageBox.Show("Login Inválido", "Erro de autenticação");
                }
            }
            else
            {
                MessageBox.Show("Sua versão do CalmeTor expirou.\n Entre em contato para adquirir nova versão.",
                    "CalmeTor");
            }
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }


        /// <summary>
        /// Enter in the password box submits the form the same way as the login button.
        /// </summary>
        private void pboxSenha_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Return)
                btnLogar_Click(sender, e);
        }
    }
}
