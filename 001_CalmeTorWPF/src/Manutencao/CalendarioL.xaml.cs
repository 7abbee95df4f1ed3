/*
 * Exports a yearly calendar as a semicolon-separated CSV file. The constructor fills cboxAno with
 * the years around the current one. btnGerar_Click asks for a folder, builds the file name from
 * the year, asks before overwriting an existing file, and calls gerarCalendario. When that
 * succeeds, it reports the path and can open Explorer with the file selected. gerarCalendario
 * writes one row per day of the year, pairing the date with the value of Utils.CodigoL.Calcula,
 * and starts a new header block at each month.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using SpecialFolder = System.Environment.SpecialFolder;

namespace CalmeTor.WPF.Manutencao
{
    public partial class CalendarioL : Window
    {
        public CalendarioL()
        {
            InitializeComponent();
            IList<int> itens = new List<int>();
            int anoAtual = DateTime.Today.Year;

            // For current year Y, the list runs from Y-5 through Y+9, fifteen entries, because the
            // upper bound is exclusive.
            for (int i = anoAtual - 5; i < anoAtual + 10; i++)
            {
                itens.Add(i);
            }

            cboxAno.ItemsSource = itens;
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any exception while writing turns into a false return, which suppresses the success
        /// messages in btnGerar_Click.
        /// </summary>
        private bool gerarCalendario(string filename)
        {
            // The cast requires a selected item; btnGerar_Click checks for null before calling.
            var ano = (int)cboxAno.SelectedItem;
            var data = new DateTime(ano, 1, 1);

            try
            {
                var writer = new StreamWriter(filename);

                writer.WriteLine("Ano;" + cboxAno.SelectedItem);

                // The date advances one day at a time until the year changes, giving 365 or 366
                // rows.
                while (data.Year.Equals(ano))
                {
                    // Each month's first day starts a block with a ";" separator line and a
                    // "Data;CodigoL" header, so the file has twelve blocks after the "Ano" line.
                    if (data.Day.Equals(1))
                    {
                        writer.WriteLine(";");
                        writer.WriteLine("Data;CodigoL");
                    }

                    // In the format string, "/" is replaced by the current culture's date
                    // separator.
                    writer.WriteLine((String.Format("{0:dd/MM/yyyy}", data)) + ";" + Utils.CodigoL.Calcula(data, "EXP", 0));
                    data = data.AddDays(1);
                }

                // Closing the writer flushes the buffered rows to the file.
                writer.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void btnGerar_Click(object sender, RoutedEventArgs e)
        {
            if (cboxAno.SelectedItem != null)
            {
                var folder = new FolderBrowserDialog() { Description = "Selecione uma pasta para salvar o calendário", RootFolder = SpecialFolder.MyComputer };
                
                // Every path inside the OK branch reassigns this flag; if the dialog is cancelled,
                // no message appears.
                bool geraCalendario = true;

                if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var filename = Path.Combine( folder.SelectedPath,  "Calendario-" + cboxAno.SelectedItem + ".csv");

                    if (File.Exists(filename))
                    {
                        // Answering No skips the export and the success messages.
                        if (MessageBox.Show("Já existe Calendário. Deseja sobrescrever?", "Calendário CodeL", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            geraCalendario = gerarCalendario(filename);
                        }
                        else
                        {
                            geraCalendario = false;
                        }
                    }
                    else
                    {
                        geraCalendario = gerarCalendario(filename);
                    }

                    if (geraCalendario)
                    {
                        MessageBox.Show("Gerado em " + filename, "Calendário Gerado");
                        var abrir = MessageBox.Show("Abrir pasta do calendário?", "Calendário CodeL", MessageBoxButton.YesNo);
                        if (abrir == MessageBoxResult.Yes)
                        {
                            System.Diagnostics.Process prc = new System.Diagnostics.Process();
                            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                            info.FileName = "explorer.exe";
                            // The /select switch opens the folder with the file highlighted. The
                            // quotes keep paths that contain spaces intact.
                            info.Arguments = "/select,\"" + filename + "\"";
                            prc.StartInfo = info;
                            prc.Start();
                        }
                    }
                }
            }
        }
    }
}
