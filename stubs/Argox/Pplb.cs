// Stand-in for the Argox PPLB printer library (B_... functions): only the functions this program
// calls. Each call writes its name and arguments to impressora.txt (see ImpressoraArquivo) and
// returns 0, success.
namespace CalmeTor.Impressora.Argox
{
    public static class Pplb
    {
        public static int B_Set_DebugDialog(int ativo) { return ImpressoraArquivo.Escrever("B_Set_DebugDialog", ativo); }

        /// <summary>One USB printer is reported, the stand-in itself: the length of its name.</summary>
        public static int B_GetUSBBufferLen() { return ImpressoraArquivo.Escrever("B_GetUSBBufferLen") + ImpressoraArquivo.Dispositivo.Length; }

        public static int B_EnumUSB(byte[] buffer) { ImpressoraArquivo.Nomear(buffer); return ImpressoraArquivo.Escrever("B_EnumUSB", buffer); }

        public static int B_GetUSBDeviceInfo(int dispositivo, byte[] nomeUsb, out int nomeUsbLen, byte[] nomeImpressora, out int nomeImpressoraLen)
        {
            nomeUsbLen = ImpressoraArquivo.Nomear(nomeUsb);
            nomeImpressoraLen = ImpressoraArquivo.Nomear(nomeImpressora);
            return ImpressoraArquivo.Escrever("B_GetUSBDeviceInfo", dispositivo, nomeUsb, nomeImpressora);
        }

        public static int B_CreatePrn(int porta, string nome) { return ImpressoraArquivo.Escrever("B_CreatePrn", porta, nome); }
    }
}
