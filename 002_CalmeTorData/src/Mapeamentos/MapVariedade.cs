/*
 * Maps Variedade to the Variedades table with Nome, Sigla and Ativo, none of them marked required.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapVariedade : ClassMap<Variedade>
    {
        public MapVariedade()
        {
            Table("Variedades");
            Id(x => x.VariedadeId);
            Map(x => x.Nome);
            Map(x => x.Sigla);
            Map(x => x.Ativo);
        }
    }
}
