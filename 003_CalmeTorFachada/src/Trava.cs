/*
 * Locks when today falls outside a fixed date range.
 */
using System;

namespace CalmeTor.Fachada
{
    public class Trava
    {
        private static DateTime periodoInicio = new DateTime(2014, 1, 1);
        private static DateTime periodoFinal = new DateTime(2019, 12, 31);

        public static bool Travado()
        {
            return !DataValida(DateTime.Today);
        }

        public static bool DataValida(DateTime dia)
        {
            // Inclusive; the end is midnight, so a later time that last day fails.
            return dia >= periodoInicio && dia <= periodoFinal;
        }
    }
}
