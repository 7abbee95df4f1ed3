/*
 * Maps a FonteNomes value to a font family name by its integer position; values past the sixth
 * throw.
 */
using CalmeTor.Impressora.Enumeradores;
namespace CalmeTor.Impressora.Utils
{
    static public class FormataFonte
    {
        static string[] fonteNomes = { "Times New Roman", "Arial", "Arial Black", "Verdana", "Impact", "Arial Narrow" };

        public static string Fonte(FonteNomes fn)
        {
            return fonteNomes[System.Convert.ToInt32(fn)];
        }
    }
}
