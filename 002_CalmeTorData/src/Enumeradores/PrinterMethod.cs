/*
 * PPLA is value 0 and the default; PPLB is 1.
 */
namespace CalmeTor.Data.Enumeradores
{
    public enum PrinterMethod
    {
        PPLA,
        PPLB
    }
}
