namespace CalmeTor.Impressora.Enumeradores
{
    public enum FonteEstilo
    {
        Normal,
        Negrito
    }
}
