namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// FormataUnidade indexes its letters by this value: Milimetros = 0, Polegadas = 1.
    /// </summary>
    public enum Unidade
    {
        Milimetros = 0,
        Polegadas = 1,
        Dots = 2
    }
}
