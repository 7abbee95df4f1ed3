namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// FormataFonte indexes its font names by this value: Times New Roman, Arial, Arial Black,
    /// Verdana, Impact, Arial Narrow.
    /// </summary>
    public enum FonteNomes
    {
        Roman = 0,
        FonteDefaultArial = 1,
        SansSerifBold = 2,
        Andale12 = 3,
        Encased24 = 4,
        NARROW_12CPI_10x10 = 5
    }
}
