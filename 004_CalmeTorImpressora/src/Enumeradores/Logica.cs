namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// The value SetarLogica sends to the printer.
    /// </summary>
    public enum Logica
    {
        Ou = 2
    }
}
