/*
 * Checks how the Argox PPLA printer class turns label settings and elements into printer library
 * calls, by reading back the file where every call is recorded. Chamadas is the shared path: it
 * clears the file, builds a label with the given margin, runs the drawing steps on a new printer
 * and returns the recorded lines. The expected lines show the margin added to X while Y is kept:
 * 66 becomes 71 with margin 5, and 10 becomes 17 with margin 7. Every test uses the same file, so
 * two of them running at once would mix their calls.
 */
using System;
using System.IO;
using CalmeTor.Impressora.Argox;
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using Xunit;

namespace CalmeTor.Tests
{
    // The printer stand-in writes every library call to one file: every test reading it is here.
    public class ImpressoraTests
    {
        /// <summary>
        /// The file sits next to the test binaries and carries the same name that A_CreatePrn
        /// receives.
        /// </summary>
        static readonly string Arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "impressora.txt");

        /// <summary>
        /// The file is deleted first so the lines read back belong only to this run. On LPT1 one
        /// call comes before the first element, so the tests find that element's call at index 1.
        /// </summary>
        static string[] Chamadas(Action<ImpressoraPpla> imprimir, int margem = 5, ImpressoraPorta porta = ImpressoraPorta.LPT1)
        {
            File.Delete(Arquivo);
            var etiqueta = new Etiqueta(300, 200, margem, 2, 3, Unidade.Milimetros);
            imprimir(new ImpressoraPpla(etiqueta, porta, true, 10, Unidade.Milimetros));
            return File.ReadAllLines(Arquivo);
        }

        [Fact]
        public void EtiquetaMontadaComoNaJanelaSaiNaOrdem()
        {
            // On USB the printer lists devices before A_CreatePrn. Imprimir writes A_Print_Out and
            // then A_ClosePrn, so it has to be the last step.
            var linhas = Chamadas(impressora =>
            {
                impressora.SensorTipo(ImpressoraSensor.Gap, 0);
                impressora.TamanhoGap(3);
                impressora.Backfeed(420);
                impressora.VerticalCenter(200);
                impressora.Syssetting(2, 0, 0, 0, 0);
                impressora.Unidade = Unidade.Milimetros;
                impressora.SetarUnidade(Unidade.Milimetros);
                impressora.SetarVelocidade('C');
                impressora.SetarTemperatura(12);
                impressora.DeletarTodasImagens();
                impressora.LimparMemoria();
                impressora.SetarLogica(2);
                impressora.ImprimirTexto(new Texto(66, 92, 14, 74, 9, Orientacao.Inverso180, FonteNomes.FonteDefaultArial, FonteEstilo.Negrito, "08", "Klasse I"));
                impressora.ImprimirBarras(new ElementoCb(298, 50, 68, Orientacao.ZeroGraus, TipoCodigoBarra.EAN13, 3, "789123456789", CodigoBarra.Numerico));
                impressora.ImprimirLinha(34, 58, 1, 180, 'A');
                impressora.Imprimir();
            }, 5, ImpressoraPorta.USB);

            // The expected lines show how enum values are sent. Gap becomes e, Milimetros becomes
            // m, Inverso180 becomes 3, Negrito becomes 700, and the Numerico barcode text becomes
            // C.
            Assert.Equal(new[]
            {
                "A_GetUSBBufferLen()",
                "A_EnumUSB(byte[128])",
                "A_GetUSBDeviceInfo(1, byte[128], byte[128])",
                "A_CreatePrn(12, impressora.txt)",
                "A_Set_Sensor_Mode(e, 0)",
                "A_Set_Gap(3)",
                "A_Set_Backfeed(420)",
                "A_Set_Vertical_Center(200)",
                "A_Set_Syssetting(2, 0, 0, 0, 0)",
                "A_Set_Unit(m)",
                "A_Set_Speed(C)",
                "A_Set_Darkness(12)",
                "A_Del_Graphic_All()",
                "A_Clear_Memory()",
                "A_Set_Logic(2)",
                "A_Prn_Text_TrueType(71, 92, 9, Arial, 3, 700, False, False, False, False, 08, Klasse I)",
                "A_Prn_Barcode(303, 50, 1, 3, 3, 3, 68, C, 789123456789)",
                "A_Draw_Line(A, 39, 58, 1, 180)",
                "A_Print_Out(2)",
                "A_ClosePrn()",
            }, linhas);
        }

        /// <summary>
        /// With Milimetros the value comes back unchanged. In dots, 125 gives 100 at the default
        /// DPI and 150 after Dpi300 is set.
        /// </summary>
        [Fact]
        public void ConverterUnidadeMantemAMesmaEConverteMilimetrosEmDots()
        {
            File.Delete(Arquivo);
            // The file is cleared because the constructor writes to it, even though no lines are
            // read here.
            var impressora = new ImpressoraPpla(new Etiqueta(300, 200, 0, 1), ImpressoraPorta.LPT1, true, 10, Unidade.Milimetros);

            Assert.Equal(125, impressora.ConverterUnidade(Unidade.Milimetros, 125));
            Assert.Equal(100, impressora.ConverterUnidade(Unidade.Dots, 125));
            impressora.Dpi = Dpi.Dpi300;
            Assert.Equal(150, impressora.ConverterUnidade(Unidade.Dots, 125));
        }

        [Fact]
        public void TextoPorValoresLevaEstiloEMargem()
        {
            // The three 1, 0, 1 flags come out as True, False, True. HorarioDegrees90 becomes 2,
            // Normal becomes 400, and Roman becomes Times New Roman.
            var linhas = Chamadas(i => i.ImprimirTexto(10, 150, 10, 12, FonteNomes.Roman, Orientacao.HorarioDegrees90, FonteEstilo.Normal, 1, 0, 1, "04", "ABC"), 7);
            Assert.Equal("A_Prn_Text_TrueType(17, 150, 12, Times New Roman, 2, 400, True, False, True, False, 04, ABC)", linhas[1]);
        }

        [Fact]
        public void BarrasPorValoresSemTexto()
        {
            // With the text disabled, the barcode call carries N.
            var linhas = Chamadas(i => i.ImprimirBarras(Orientacao.ZeroGraus, TipoCodigoBarra.Code128, 264, 582, 7, 5, 108, "BX00000001", CodigoBarra.Desabilitado));
            Assert.Equal("A_Prn_Barcode(269, 582, 1, 1, 7, 5, 108, N, BX00000001)", linhas[1]);
        }

        [Fact]
        public void LinhaPeloElemento()
        {
            // The X value 39 plus margin 5 gives 44.
            var linhas = Chamadas(i => i.ImprimirLinha(new Linha(39, 18, 1, 178, 'N')));
            Assert.Equal("A_Draw_Line(N, 44, 18, 1, 178)", linhas[1]);
        }

        [Fact]
        public void CaixaComEspessuras()
        {
            // The last boolean of the box is passed through as False.
            var linhas = Chamadas(i => i.ImprimirCaixa(new Caixa(127, 42, 107, 15, 1, 2, false, 'N')));
            Assert.Equal("A_Draw_Box(N, 132, 42, 107, 15, 1, 2, False)", linhas[1]);
        }

        [Fact]
        public void ImagemSalvaEEnviada()
        {
            // The image has to be saved before printing, because the call sends the full path of
            // the saved file.
            var imagem = new Imagem { X = 18, Y = 110 };
            imagem.CriarTexto("Kernlose Trauben", new System.Drawing.Font("Arial", 14), 1, 1);
            Assert.True(imagem.SalvarImagem());

            var linhas = Chamadas(i => i.ImprimirImagem(imagem));
            Assert.Equal("A_Get_Graphic_ColorBMP(23, 110, 1, b, " + imagem.CaminhoCompleto + ")", linhas[1]);

            // another label image, collected meanwhile, leaves this one's file alone
            OutraImagemSalvaEDescartada();
            // The collection and the wait let the discarded image's finalizer run before the file
            // is checked.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.True(File.Exists(imagem.CaminhoCompleto));
        }

        /// <summary>
        /// Keeping the method out of line lets the other image become unreachable once the method
        /// returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OutraImagemSalvaEDescartada()
        {
            var outra = new Imagem();
            outra.CriarTexto("Pitlose Druiven", new System.Drawing.Font("Arial", 14), 1, 1);
            outra.SalvarImagem();
        }
    }
}
