namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// The port code the printer library opens (ImpressoraPplb passes the value to B_CreatePrn;
    /// its USB branch uses 12). The setting ImpressoraPorta holds one of these names.
    /// </summary>
    public enum ImpressoraPorta
    {
        Nenhuma = 0,
        LPT1 = 1,
        Serial = 2,
        Rede = 3,
        TXT = 4,
        ApiDriverDefault = 5,
        USB = 12
    }
}
