/*
 * Maps TaxaFrio to the TaxaFrios table with Nome, HoraInicial, HoraFinal and Valor. No column is
 * required, and no order between the two hours is enforced here.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapTaxaFrio : ClassMap<TaxaFrio>
    {
        public MapTaxaFrio()
        {
            Table("TaxaFrios");
            Id(x => x.TaxaFrioId);
            Map(x => x.Nome);
            Map(x => x.HoraInicial);
            Map(x => x.HoraFinal);
            Map(x => x.Valor);
        }
    }
}
