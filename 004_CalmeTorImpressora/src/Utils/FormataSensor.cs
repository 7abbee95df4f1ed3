/*
 * Turns an ImpressoraSensor value into a one-letter code by its integer position in modos.
 */
using CalmeTor.Impressora.Enumeradores;
namespace CalmeTor.Impressora.Utils
{
    public class FormataSensor
    {
        static char[] modos = { 'e', 'r', 'c' };

        public static char Sensor(ImpressoraSensor sensor)
        {
            return modos[System.Convert.ToInt32(sensor)];
        }
    }
}
