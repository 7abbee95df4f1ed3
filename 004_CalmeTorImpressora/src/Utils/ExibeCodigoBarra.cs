/*
 * Maps a CodigoBarra value to a one-letter mode by its integer position in modos.
 */
namespace CalmeTor.Impressora.Utils
{
    public class ExibeCodigoBarra
    {
        static char[] modos = { 'A', 'B', 'C', 'D', 'N' };

        public static char exibe(Enumeradores.CodigoBarra cb)
        {
            return modos[System.Convert.ToInt32(cb)];
        }
    }
}
