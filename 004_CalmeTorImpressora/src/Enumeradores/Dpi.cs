/*
 * Printer resolutions. ImpressoraPpla's constructor always picks Dpi203.
 */
namespace CalmeTor.Impressora.Enumeradores
{
    public enum Dpi
    {
        Dpi203,
        Dpi300,
        Dpi600
    }
}
