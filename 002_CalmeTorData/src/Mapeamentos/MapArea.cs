/*
 * Maps Area to the Areas table, with references to its Produtor and its Variedade.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapArea : ClassMap<Area>
    {
        public MapArea()
        {
            Table("Areas");
            Id(x => x.AreaId);
            References<Produtor>(x => x.Produtor);
            // With NotFound.Ignore, a Variedade key that has no matching row loads as null instead
            // of failing.
            References(x => x.Variedade).NotFound.Ignore();
            Map(x => x.Nome);
            Map(x => x.AdabAdagro);
        }
    }
}
