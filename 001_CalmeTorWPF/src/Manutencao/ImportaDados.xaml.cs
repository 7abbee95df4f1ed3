using System;
using System.Collections.Generic;
using System.Windows;
using CalmeTor.Fachada;
using CalmeTor.Impressora;
using Microsoft.Win32;

namespace CalmeTor.WPF.Manutencao
{
    /// <summary>
    /// Interaction logic for ImportaDados.xaml
    /// </summary>
    public partial class ImportaDados : Window
    {

        public ImportaDados()
        {
            InitializeComponent();
        }

        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            var openFile = new OpenFileDialog();
            // Cancelling leaves FileName empty, which clears the box.
            openFile.ShowDialog();
            tboxFilename.Text = openFile.FileName;
        }

        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            //idPos = 0,descPos = 1,pesoPos = 2,varPos = 3,calPos = 4,cxPos = 5,corPos = 6,sacPos = 7

            IList<int> pos = new List<int>();
            // Empty or non-numeric text in a column box, or a file the import cannot read, ends in
            // the failure message instead of an unhandled exception.
            try
            {
                // Each field adds its start column minus one, then its end column unchanged, in the
                // order listed above. Columns 3 to 7 become 2 and 7.
                pos.Add(Convert.ToInt32(tboxIdI.Text)-1);
                pos.Add(Convert.ToInt32(tboxIdF.Text));
                pos.Add(Convert.ToInt32(tboxDescI.Text)-1);
                pos.Add(Convert.ToInt32(tboxDescF.Text));
                pos.Add(Convert.ToInt32(tboxPesoI.Text)-1);
                pos.Add(Convert.ToInt32(tboxPesoF.Text));
                pos.Add(Convert.ToInt32(tboxVarI.Text)-1);
                pos.Add(Convert.ToInt32(tboxVarF.Text));
                pos.Add(Convert.ToInt32(tboxCalI.Text)-1);
                pos.Add(Convert.ToInt32(tboxCalF.Text));
                pos.Add(Convert.ToInt32(tboxCxI.Text)-1);
                pos.Add(Convert.ToInt32(tboxCxF.Text));
                pos.Add(Convert.ToInt32(tboxCorI.Text)-1);
                pos.Add(Convert.ToInt32(tboxCorF.Text));
                pos.Add(Convert.ToInt32(tboxSacI.Text)-1);
                pos.Add(Convert.ToInt32(tboxSacF.Text));


                // The weight goes in unadjusted as the seventeenth entry, after the eight column
                // pairs.
                pos.Add(Convert.ToInt32(tboxPesoM.Text));


                if(Fachada.Fachada.ImportaProdutos(tboxFilename.Text, pos))
                {
                    MessageBox.Show("Produtos importado com sucesso", "Importação Produtos");

                }
                else
                {
                    MessageBox.Show("Falha ao importar produtos", "Importação Produtos");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Falha ao importar produtos", "Importação Produtos");
            }

        }
    }
}
