namespace CalmeTor.Impressora.Enumeradores
{
    /// <summary>
    /// Rotation of a text or barcode, as the printer's rotation code (1 to 4 for 0, 90, 180 and
    /// 270 degrees). The setting SelvitroMaximaPosicaoLogo also keeps the logo position as one of these.
    /// </summary>
    public enum Orientacao
    {
        ZeroGraus = 1,
        HorarioDegrees90 = 2,
        Inverso180 = 3,
        MirroredRotate270 = 4
    }
}
