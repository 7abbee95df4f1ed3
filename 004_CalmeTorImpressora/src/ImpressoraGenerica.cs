/*
 * Base for printer drivers. It holds the shared settings (model, dpi, unit, label size, feed,
 * temperature) and converts integer measures between millimetres, inches and dots. The constructor
 * defaults to millimetres, 203 dpi, temperature 10 and zero feed. ImpressoraPplb then overwrites
 * these from its own arguments.
 */
using CalmeTor.Impressora.Enumeradores;

namespace CalmeTor.Impressora
{
    public abstract class ImpressoraGenerica
    {

        private int _temperatura;
        private int _avanco;
        private Unidade _unidade;
        private Dpi _dpi;
        private string _modelo;
        private int _larguraEtiqueta;
        private int _alturaEtiqueta;

        public int LarguraEtiqueta { get { return _larguraEtiqueta; } set { _larguraEtiqueta = value; } }
        public int AlturaEtiqueta { get { return _alturaEtiqueta; } set { _alturaEtiqueta = value; } }

        public string Modelo { get { return _modelo; } set { _modelo = value; } }
        public Dpi Dpi { get { return _dpi; } set { _dpi = value; } }
        public Unidade Unidade { get { return _unidade; } set { _unidade = value; } }
        public int Avanco { get { return _avanco; } set { _avanco = value; } }
        public int Temperatura { get { return _temperatura; } set { _temperatura = value; } }

        /// <summary>
        /// Converts valor from the current Unidade into unidadeSaida. Millimetre and inch input is
        /// read as tenths and hundredths, but whole millimetres or inches come out, rounded; dots
        /// go in and out unscaled. E.g. 100 hundredths of an inch gives 25 mm, or 203 dots at 203
        /// dpi.
        /// </summary>
        public int ConverterUnidade(Unidade unidadeSaida, int valor)
        {
            double vSaida;
            double vEntrada;


            // A unit pair with no case below leaves vSaida at the raw valor.
            vEntrada = vSaida = valor;
            // Same unit returns valor untouched, so it stays in tenths or hundredths, unlike
            // converted results.
            if (unidadeSaida.Equals(_unidade))
            {
                return valor;
            }
            else
            {
                double densidade;  //dpm é a m=mm, n=polegada
                double resolucao;

                // densidade is dots per millimetre and resolucao dots per inch. Any Dpi other than
                // 300 or 600 takes the 203 values.
                switch (_dpi)
                {
                    case Dpi.Dpi300:
                        densidade = 12;
                        resolucao = 300;
                        break;
                    case Dpi.Dpi600:
                        densidade = 23.5;
                        resolucao = 600;
                        break;
                    default:
                        densidade = 8;
                        resolucao = 203;
                        break;
                }

                switch (_unidade)
                {
                    // Millimetre input is in tenths and inch input in hundredths, so 125 tenths
                    // becomes 12.5 mm before conversion.
                    case Unidade.Milimetros: vEntrada = valor / 10.0; break;
                    case Unidade.Polegadas: vEntrada = valor / 100.0; break;
                }
                switch (unidadeSaida)
                {
                    case Unidade.Milimetros:
                        switch (_unidade)
                        {
                            case Unidade.Polegadas: vSaida = vEntrada * 25.4; break;
                            case Unidade.Dots: vSaida = vEntrada / densidade; break;
                        }; break;
                    case Unidade.Polegadas:
                        switch (_unidade)
                        {
                            case Unidade.Milimetros: vSaida = vEntrada / 25.4; break;
                            case Unidade.Dots: vSaida = vEntrada / resolucao; break;
                        }; break;
                    case Unidade.Dots:
                        switch (_unidade)
                        {
                            // e.g. at 203 dpi, 125 tenths of a millimetre gives 12.5 * 8 = 100 dots.
                            case Unidade.Milimetros: vSaida = vEntrada * densidade; break;
                            case Unidade.Polegadas: vSaida = vEntrada * resolucao; break;
                        }; break;
                }

                // Math.Round rounds half to even by default, e.g. 12.5 becomes 12. Convert.ToInt32
                // throws OverflowException outside int range.
                return System.Convert.ToInt32(System.Math.Round(vSaida));
            }
        }

        public ImpressoraGenerica()
        {
            _avanco = 0;
            _temperatura = 10;
            _unidade = Unidade.Milimetros;
            _dpi = Dpi.Dpi203;
        }

    }
}
