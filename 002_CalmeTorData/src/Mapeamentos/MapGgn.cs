/*
 * Maps Ggn to the Ggns table with a plain reference to Produtor; the cascade comes from
 * MapProdutor's Ggns collection.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapGgn : ClassMap<Ggn>
    {
        public MapGgn()
        {
            Table("Ggns");
            Id(x => x.GgnId);
            Map(x => x.Descricao);
            Map(x => x.Numero);
            References<Produtor>(x => x.Produtor);
        }
    }
}
