/*
 * Turns a Unidade into 'm' or 'n' by its integer position; any value past the second throws
 * IndexOutOfRangeException.
 */
using CalmeTor.Impressora.Enumeradores;
namespace CalmeTor.Impressora.Utils
{
    public class FormataUnidade
    {
        static char[] modos = { 'm', 'n' };

        public static char Unidade(CalmeTor.Impressora.Enumeradores.Unidade unidade)
        {
            return modos[System.Convert.ToInt32(unidade)];
        }
    }
}
