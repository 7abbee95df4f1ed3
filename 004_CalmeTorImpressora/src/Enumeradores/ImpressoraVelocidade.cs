namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// The settings keep the name's letter; FormataVelocidade indexes {'A'..'E'} by this value.
    /// </summary>
    public enum ImpressoraVelocidade
    {
        A,
        B,
        C,
        D,
        E
    }
}
