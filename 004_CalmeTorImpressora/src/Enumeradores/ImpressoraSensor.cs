namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// FormataSensor indexes its letters {'e','r','c'} by this value.
    /// </summary>
    public enum ImpressoraSensor
    {
        Gap = 0,
        ReflexivoNaoTransmitivo = 1,
        Continuo = 2
    }
}
