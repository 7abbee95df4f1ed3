/*
 * Turns an ImpressoraVelocidade value into a letter from A to E by its integer position in modos.
 */
using CalmeTor.Impressora.Enumeradores;
namespace CalmeTor.Impressora.Utils
{
    public class FormataVelocidade
    {
        static char[] modos = { 'A', 'B', 'C', 'D', 'E' };

        public static char Velocidade(ImpressoraVelocidade velocidade)
        {
            return modos[System.Convert.ToInt32(velocidade)];
        }
    }
}
