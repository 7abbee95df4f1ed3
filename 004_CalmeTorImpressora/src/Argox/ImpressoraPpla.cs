/*
 * Drives an Argox printer in PPLA through the static Ppla library calls. The constructor opens the
 * port, and the setter methods send job settings. The Imprimir* methods queue text, barcodes,
 * lines, boxes and bitmaps. Imprimir prints the copies and closes the printer, so calls must
 * follow that order with Imprimir last. The Etiqueta given at construction supplies the margin
 * added to each element's X and the copy count.
 */
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using System;
using System.Text;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Utils;

namespace CalmeTor.Impressora.Argox
{
    public class ImpressoraPpla : ImpressoraGenerica
    {
        /// <summary>
        /// The USB buffer length from the library plus one. A value above 1 means the library
        /// reported a nonzero length.
        /// </summary>
        int nLen;
        /// <summary>
        /// The last status code from A_CreatePrn. Any nonzero value makes the constructor throw.
        /// </summary>
        int ret;
        Etiqueta etiqueta;

        private bool _usaArgoBar;
        public bool UsaArgoBar { get { return _usaArgoBar; } set { _usaArgoBar = value; } }

        // Objetos usados localmente
        Encoding encAscII = Encoding.ASCII;
        byte[] pbuf = new byte[128];

        //Construtor

        public ImpressoraPpla(Etiqueta etq, ImpressoraPorta porta, bool usaArgoBar = true, int temperatura = 10, Unidade unidade = Unidade.Polegadas)
        {
            Modelo = "PPLA";
            Temperatura = temperatura;
            etiqueta = etq;
            Unidade = unidade;
            UsaArgoBar = usaArgoBar;

            // Fixed at 203 dpi, whatever the arguments. The ImprimirTexto overload that builds a
            // Texto passes this value on.
            Dpi = Dpi.Dpi203;

            if (porta == ImpressoraPorta.USB)
            {
                nLen = Ppla.A_GetUSBBufferLen();
                nLen++;

                // When the library reports no USB buffer, nLen is 1 and this block is skipped. In
                // that case no device is opened and no exception is thrown.
                if (nLen > 1)
                {
                    int usbBuf = 128;
                    int prnBuf = 128;
                    byte[] usb = new byte[usbBuf];
                    byte[] prn = new byte[prnBuf];

                    Ppla.A_EnumUSB(pbuf);
                    // Asks for device 1. The out arguments replace usbBuf and prnBuf with the
                    // lengths actually written, and prnBuf then bounds the name taken from prn;
                    // for example, a return of 10 takes 10 bytes.
                    Ppla.A_GetUSBDeviceInfo(1, usb, out usbBuf, prn, out prnBuf);

                    ret = Ppla.A_CreatePrn((int)ImpressoraPorta.USB, encAscII.GetString(prn, 0, prnBuf));
                    if (ret != 0)
                    {
                        throw new Exception("Falha ao abrir porta USB");
                    }
                }
            }
            else
            {
                // Other ports pass the enum's numeric value as the port code, with no name. For
                // example, LPT1 opens code 1.
                ret = Ppla.A_CreatePrn(System.Convert.ToInt32(porta), null);
                if (ret != 0)
                {
                    throw new Exception("Falha ao abrir porta " + porta);
                }
            }
        }

        // Configurações

        public void SensorTipo(ImpressoraSensor sensor, int deslocamento = 0)
        {
            Ppla.A_Set_Sensor_Mode(FormataSensor.Sensor(sensor), deslocamento);
        }

        public void SensorTipo(ImpressoraSensor sensor, SensorLado lado)
        {
            // Sets the sensor with offset 0 first, then the side.
            SensorTipo(sensor);
            Ppla.A_Set_Sensor_Side(System.Convert.ToInt32(lado));
        }

        public void TamanhoGap(int gap)
        {
            Ppla.A_Set_Gap(gap);
        }

        public void Backfeed(int avanco)
        {
            // Also kept in the base class's Avanco.
            Avanco = avanco;
            Ppla.A_Set_Backfeed(avanco);
        }

        public void VerticalCenter(int altura)
        {
            Ppla.A_Set_Vertical_Center(altura);
        }

        public void Syssetting(int transferencia = 2, int corteOuDescolar = 0, int comprimento = 0, int zeroCortado = 0, int pausa = 0)
        {
            Ppla.A_Set_Syssetting(transferencia, corteOuDescolar, comprimento, zeroCortado, pausa);
        }

        /// <summary>
        /// FormataUnidade has letters for Milimetros and Polegadas only; in Dots nothing is sent.
        /// </summary>
        public void SetarUnidade(Unidade unidade)
        {
            Unidade = unidade;
            if (unidade != Unidade.Dots)
            {
                Ppla.A_Set_Unit(FormataUnidade.Unidade(unidade));
            }
        }

        public void SetarVelocidade(char velocidade)
        {
            Ppla.A_Set_Speed(velocidade);
        }

        public void SetarTemperatura(int temperatura)
        {
            Temperatura = temperatura;
            // Stored in Temperatura and sent as the darkness level.
            Ppla.A_Set_Darkness(temperatura);
        }

        public void SetarLogica(int logica)
        {
            Ppla.A_Set_Logic(logica);
        }

        public void SetarLogica(Logica logica)
        {
            SetarLogica(System.Convert.ToInt32(logica));
        }

        public void SetarMargem(int esquerda, int topo)
        {
            Ppla.A_Set_Margin(esquerda, topo);
        }

        public void LimparMemoria()
        {
            Ppla.A_Clear_Memory();
        }

        public void DeletarTodasImagens()
        {
            Ppla.A_Del_Graphic_All();
        }

        // Elementos: a margem da etiqueta soma-se ao X de cada um

        public void ImprimirTexto(Texto texto)
        {
            // Only X is shifted: with texto.X 20 and Margem 5, the text goes to 25, while Y is
            // sent as is.
            Ppla.A_Prn_Text_TrueType(texto.X + etiqueta.Margem, texto.Y, texto.PontoFonte, FormataFonte.Fonte(texto.FonteNome),
                System.Convert.ToInt32(texto.Orientacao), System.Convert.ToInt32(texto.FonteEstilo),
                texto.Italico, texto.Underline, texto.Riscado, texto.Invertido, texto.Id, texto.LTexto);
        }

        public void ImprimirTexto(int x, int y, int altura, int pontoFonte, FonteNomes fonteNome, Orientacao orientacao, FonteEstilo fonteEstilo, int italico, int underline, int riscado, string id, string texto, bool textoFixo = false)
        {
            // The ints become flags through != 0, so any nonzero value turns the style on. Width
            // is passed as 0, and the printer's Dpi is handed to the Texto.
            ImprimirTexto(new Texto(x, y, altura, 0, pontoFonte, orientacao, fonteNome, fonteEstilo, id, texto, textoFixo, Dpi,
                italico != 0, underline != 0, riscado != 0));
        }

        public void ImprimirBarras(ElementoCb cb)
        {
            // LarguraBarra is sent as both the wide and the narrow bar width.
            ImprimirBarras(cb.Orientacao, cb.TipoBarras, cb.X, cb.Y, cb.LarguraBarra, cb.LarguraBarra, cb.Altura, cb.Texto, cb.Cb);
        }

        public void ImprimirBarras(Orientacao orientacao, TipoCodigoBarra tipo, int x, int y, int larguraLarga, int larguraEstreita, int altura, string texto, CodigoBarra cb)
        {
            // ExibeCodigoBarra.exibe turns cb into the letter the library expects for showing the
            // barcode text.
            Ppla.A_Prn_Barcode(x + etiqueta.Margem, y, System.Convert.ToInt32(orientacao), System.Convert.ToInt32(tipo),
                larguraLarga, larguraEstreita, altura, ExibeCodigoBarra.exibe(cb), texto);
        }

        public void ImprimirLinha(Linha linha)
        {
            Ppla.A_Draw_Line(linha.CharMode, linha.X + etiqueta.Margem, linha.Y, linha.Largura, linha.Altura);
        }

        public void ImprimirLinha(int x, int y, int largura, int altura, char charMode)
        {
            ImprimirLinha(new Linha(x, y, largura, altura, charMode));
        }

        public void ImprimirCaixa(Caixa caixa)
        {
            // Caixa here is the printing element from CalmeTor.Impressora.Elementos, not the data
            // entity of the same name.
            Ppla.A_Draw_Box(caixa.CharMode, caixa.X + etiqueta.Margem, caixa.Y, caixa.Largura, caixa.Altura,
                caixa.EspessuraHorizontal, caixa.EspessuraVertical, caixa.Preenchida);
        }

        /// <summary>
        /// Sends the bitmap the window saved with SalvarImagem.
        /// </summary>
        public void ImprimirImagem(Imagem imagem)
        {
            // Reads the bitmap from the file at CaminhoCompleto, offset by the margin like the
            // other elements.
            Ppla.A_Get_Graphic_ColorBMP(imagem.X + etiqueta.Margem, imagem.Y, 1, 'b', imagem.CaminhoCompleto);
        }

        public void Imprimir()
        {
            // Prints Quantidade copies of everything queued, then closes the printer that the
            // constructor opened.
            Ppla.A_Print_Out(etiqueta.Quantidade);
            Ppla.A_ClosePrn();
        }
    }
}
