/*
 * Opens a connection to an Argox printer as soon as the object is built, through the Pplb library
 * calls. Before that it stores the label, temperature, unit and ArgoBar flag on the shared
 * ImpressoraGenerica settings. For USB it enumerates devices and opens device 1 by the printer
 * name the library reports. Any other port is opened by its enum value. A non-zero result from
 * B_CreatePrn becomes an exception.
 */
using CalmeTor.Impressora.Elementos;
using CalmeTor.Impressora.Enumeradores;
using System;
using System.Text;
using CalmeTor.Impressora;
using CalmeTor.Impressora.Utils;




namespace CalmeTor.Impressora.Argox
{
    public class ImpressoraPplb : ImpressoraGenerica
    {
        int nLen;
        int ret;
        bool ativo;
        Etiqueta etiqueta;


        private bool _usaArgoBar;
        public bool UsaArgoBar { get { return _usaArgoBar; } set { _usaArgoBar = value; } }

        // Objetos usados localmente
        Encoding encAscII = Encoding.ASCII;
        byte[] pbuf = new byte[128];

        //Construtor

        public ImpressoraPplb(Etiqueta etq, ImpressoraPorta porta, bool usaArgoBar = true, int temperatura = 10, Unidade unidade = Unidade.Polegadas)
        {
            Modelo = "PPLA";
            Temperatura = temperatura;
            etiqueta = etq;
            Unidade = unidade;
            UsaArgoBar = usaArgoBar;

            Dpi = Dpi.Dpi203;

            //Ativa debug
            Pplb.B_Set_DebugDialog(1);

            if (porta == ImpressoraPorta.USB)
            {
                nLen = Pplb.B_GetUSBBufferLen();
                nLen++;

                // nLen is the reported buffer length plus one, so this branch runs only when that
                // length is at least one. Otherwise the constructor returns with no port opened
                // and no exception.
                if (nLen > 1)
                {
                    int usbBuf = 128;
                    int prnBuf = 128;
                    byte[] usb = new byte[usbBuf];
                    byte[] prn = new byte[prnBuf];

                    Pplb.B_EnumUSB(pbuf);
                    // The out values replace the 128 defaults and give how many bytes of prn form
                    // the name passed to B_CreatePrn.
                    Pplb.B_GetUSBDeviceInfo(1, usb, out usbBuf, prn, out prnBuf);

                    ret = Pplb.B_CreatePrn((int)ImpressoraPorta.USB, encAscII.GetString(prn, 0, prnBuf));
                    if (ret != 0)
                    {
                        throw new Exception("Falha ao abrir porta USB");
                    }
                }
            }
            else
            {
                // The port enum's integer value is passed directly to B_CreatePrn.
                ret = Pplb.B_CreatePrn(System.Convert.ToInt32(porta), null);
                if (ret != 0)
                {
                    throw new Exception("Falha ao abrir porta " + porta);
                }
            }
        }

    }
}
