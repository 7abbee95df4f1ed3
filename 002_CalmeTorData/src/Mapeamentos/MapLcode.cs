/*
 * Maps Lcode to the Lcode table; Nome may be null, and Ativo is required with a schema default of
 * 1.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapLcode : ClassMap<Lcode>
    {
        public MapLcode()
        {
            Table("Lcode");
            Id(x => x.LcodeId);
            Map(x => x.Nome);
            Map(x => x.Ativo).Not.Nullable().Default("1");
        }
    }
}
