// Stand-in for the Argox PPLA printer library (A_... functions): only the functions this program
// calls. Each call writes its name and arguments to impressora.txt (see ImpressoraArquivo) and
// returns 0, success.
namespace CalmeTor.Impressora.Argox
{
    public static class Ppla
    {
        /// <summary>One USB printer is reported, the stand-in itself: the length of its name.</summary>
        public static int A_GetUSBBufferLen() { return ImpressoraArquivo.Escrever("A_GetUSBBufferLen") + ImpressoraArquivo.Dispositivo.Length; }

        /// <summary>
        /// Fills the buffer with the file name, cut to the buffer's length, where the printer
        /// library fills it with the names of the USB printers it finds.
        /// </summary>
        public static int A_EnumUSB(byte[] buffer) { ImpressoraArquivo.Nomear(buffer); return ImpressoraArquivo.Escrever("A_EnumUSB", buffer); }

        /// <summary>
        /// The device index is only logged: for any index both buffers get the same file name and
        /// both lengths are that name's length, where the library describes the device at that
        /// index.
        /// </summary>
        public static int A_GetUSBDeviceInfo(int dispositivo, byte[] nomeUsb, out int nomeUsbLen, byte[] nomeImpressora, out int nomeImpressoraLen)
        {
            nomeUsbLen = ImpressoraArquivo.Nomear(nomeUsb);
            nomeImpressoraLen = ImpressoraArquivo.Nomear(nomeImpressora);
            return ImpressoraArquivo.Escrever("A_GetUSBDeviceInfo", dispositivo, nomeUsb, nomeImpressora);
        }

        public static int A_CreatePrn(int porta, string nome) { return ImpressoraArquivo.Escrever("A_CreatePrn", porta, nome); }

        public static int A_ClosePrn() { return ImpressoraArquivo.Escrever("A_ClosePrn"); }

        public static int A_Set_Sensor_Mode(char tipo, int deslocamento) { return ImpressoraArquivo.Escrever("A_Set_Sensor_Mode", tipo, deslocamento); }

        public static int A_Set_Sensor_Side(int lado) { return ImpressoraArquivo.Escrever("A_Set_Sensor_Side", lado); }

        public static int A_Set_Gap(int gap) { return ImpressoraArquivo.Escrever("A_Set_Gap", gap); }

        public static int A_Set_Backfeed(int avanco) { return ImpressoraArquivo.Escrever("A_Set_Backfeed", avanco); }

        public static int A_Set_Vertical_Center(int altura) { return ImpressoraArquivo.Escrever("A_Set_Vertical_Center", altura); }

        public static int A_Set_Syssetting(int a, int b, int c, int d, int e) { return ImpressoraArquivo.Escrever("A_Set_Syssetting", a, b, c, d, e); }

        public static int A_Set_Unit(char unidade) { return ImpressoraArquivo.Escrever("A_Set_Unit", unidade); }

        public static int A_Set_Speed(char velocidade) { return ImpressoraArquivo.Escrever("A_Set_Speed", velocidade); }

        public static int A_Set_Darkness(int temperatura) { return ImpressoraArquivo.Escrever("A_Set_Darkness", temperatura); }

        public static int A_Set_Logic(int logica) { return ImpressoraArquivo.Escrever("A_Set_Logic", logica); }

        public static int A_Set_Margin(int esquerda, int topo) { return ImpressoraArquivo.Escrever("A_Set_Margin", esquerda, topo); }

        public static int A_Clear_Memory() { return ImpressoraArquivo.Escrever("A_Clear_Memory"); }

        public static int A_Del_Graphic_All() { return ImpressoraArquivo.Escrever("A_Del_Graphic_All"); }

        public static int A_Prn_Text_TrueType(int x, int y, int ponto, string fonte, int orientacao, int peso, bool italico, bool sublinhado, bool riscado, bool invertido, string id, string texto)
        {
            return ImpressoraArquivo.Escrever("A_Prn_Text_TrueType", x, y, ponto, fonte, orientacao, peso, italico, sublinhado, riscado, invertido, id, texto);
        }

        public static int A_Prn_Barcode(int x, int y, int orientacao, int tipo, int larga, int estreita, int altura, char exibe, string dados)
        {
            return ImpressoraArquivo.Escrever("A_Prn_Barcode", x, y, orientacao, tipo, larga, estreita, altura, exibe, dados);
        }

        public static int A_Draw_Line(char modo, int x, int y, int largura, int altura) { return ImpressoraArquivo.Escrever("A_Draw_Line", modo, x, y, largura, altura); }

        public static int A_Draw_Box(char modo, int x, int y, int largura, int altura, int espessuraHorizontal, int espessuraVertical, bool preenchida)
        {
            return ImpressoraArquivo.Escrever("A_Draw_Box", modo, x, y, largura, altura, espessuraHorizontal, espessuraVertical, preenchida);
        }

        public static int A_Get_Graphic_ColorBMP(int x, int y, int memoria, char formato, string arquivo)
        {
            return ImpressoraArquivo.Escrever("A_Get_Graphic_ColorBMP", x, y, memoria, formato, arquivo);
        }

        public static int A_Print_Out(int quantidade) { return ImpressoraArquivo.Escrever("A_Print_Out", quantidade); }
    }
}
