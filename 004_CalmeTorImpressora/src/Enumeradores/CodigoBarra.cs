namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// How the barcode's text is shown; ExibeCodigoBarra indexes its letters {'A','B','C','D','N'}
    /// by this value, so Desabilitado (no text) is the last.
    /// </summary>
    public enum CodigoBarra
    {
        Normal = 0,
        Caractere = 1,
        Numerico = 2,
        Grande = 3,
        Desabilitado = 4
    }
}
