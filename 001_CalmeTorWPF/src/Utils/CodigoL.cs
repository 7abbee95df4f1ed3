/*
 * Builds a code from a harvest date, an exporter sigla and a producer number. The date moves nine
 * days ahead and then back to that week's Monday. The Monday's week number sets the year and week
 * parts, and the producer number is padded to three digits.
 */
using System;
using System.Globalization;

namespace CalmeTor.WPF.Utils
{
    public static class CodigoL
    {
        public static string Calcula(DateTime colheita, string ExportadorSigla, int ProdutorNumero)
        {
            CultureInfo ciCurr = CultureInfo.CurrentCulture;
            Calendar calendar = ciCurr.Calendar;
            CalendarWeekRule weekrule = CalendarWeekRule.FirstFourDayWeek;
            DayOfWeek primeiroDiaSemana = DayOfWeek.Monday;
            var avisoDataColheita = colheita.AddDays(9);
            int dow = -ConvertDayOfWeek((int)avisoDataColheita.DayOfWeek);
            DateTime startDate = avisoDataColheita.AddDays(dow); // '-0' adjust to start day of week
            int semana = calendar.GetWeekOfYear(startDate, weekrule, primeiroDiaSemana);


            return string.Concat(startDate.AddYears(semana > 52 ? 1 : 0).ToString("yy"), (semana > 52 ? 1 : semana).ToString("00"), avisoDataColheita.ToString("dd"), ExportadorSigla, ProdutorNumero.ToString("D3"));
        }

        /// <summary>
        /// Gives days since Monday: Sunday 0 becomes 6, Monday 1 becomes 0.
        /// </summary>
        private static int ConvertDayOfWeek(int day)
        {
            if (day == 0)
            {
                return 6;
            }
            return day - 1;

        }
    }
}
