namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// The value SetarLogica sends to the printer (the windows also pass it as the number 2).
    /// </summary>
    public enum Logica
    {
        Ou = 2
    }
}
