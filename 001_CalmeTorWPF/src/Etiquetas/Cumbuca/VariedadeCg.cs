namespace CalmeTor.WPF.Etiquetas.Cumbuca.Enums
{
    /// <summary>
    /// Variety ids (Variedade.VariedadeId) whose single-line name starts at 46 on the vertical
    /// labels.
    /// </summary>
    public enum VariedadeCg
    {
        HAPPYVeggie = 18,
        EasyIn = 20,
        Baby = 6
    }
}
