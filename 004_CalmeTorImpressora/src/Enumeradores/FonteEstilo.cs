namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// The font weight sent with a text (a window also casts 600 to this type).
    /// </summary>
    public enum FonteEstilo
    {
        Normal = 400,
        Negrito = 700
    }
}
