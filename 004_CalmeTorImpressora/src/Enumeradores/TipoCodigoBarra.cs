/*
 * Seven barcode kinds, implicitly numbered 0 (Code39) to 6.
 */
namespace CalmeTor.Impressora.Enumeradores
{
    public enum TipoCodigoBarra
    {
        Code39,
        Code128,
        EAN128,
        EAN13,
        Ean13Plus2,
        UpcA,
        EntrelacadoDuasCincoBasico
    }
}
