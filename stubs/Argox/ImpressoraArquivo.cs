// Stand-in for the Argox printer's libraries (PPLA and PPLB): no printer is driven. Each call is
// written as one line, its name and arguments, to impressora.txt in the program's folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CalmeTor.Impressora.Argox
{
    internal static class ImpressoraArquivo
    {
        public static readonly string Caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "impressora.txt");

        /// <summary>The one USB printer the stand-in reports: this file.</summary>
        public static readonly byte[] Dispositivo = System.Text.Encoding.ASCII.GetBytes("impressora.txt");

        /// <summary>Copies the device's name into a caller's buffer and gives its length.</summary>
        public static int Nomear(byte[] destino)
        {
            var tamanho = Math.Min(Dispositivo.Length, destino.Length);
            Array.Copy(Dispositivo, destino, tamanho);
            return tamanho;
        }

        /// <summary>Writes "nome(arg, arg, ...)" and returns 0, the libraries' success code.</summary>
        public static int Escrever(string nome, params object[] argumentos)
        {
            var texto = string.Join(", ", argumentos.Select(a =>
                a == null ? "null" : a is byte[] ? "byte[" + ((byte[])a).Length + "]" : Convert.ToString(a, CultureInfo.InvariantCulture)));
            File.AppendAllText(Caminho, nome + "(" + texto + ")" + Environment.NewLine);
            return 0;
        }
    }
}
