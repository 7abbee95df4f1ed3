/*
 * Maps Produtor to the Produtores table, with a reference to its Exportador and collections of its
 * Areas and Ggns.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapProdutor : ClassMap<Produtor>
    {
        public MapProdutor()
        {
            Table("Produtores");
            Id(x => x.ProdutorId);
            Map(x => x.Codigo);
            Map(x => x.Nome);
            Map(x => x.NomeFazenda);
            Map(x => x.Ativo);

            References(x => x.Exportador);
            // Cascade.All passes saves, updates and deletes of a Produtor on to its Areas and
            // Ggns, so deleting a Produtor also deletes them.
            HasMany(x => x.Areas).Cascade.All();
            HasMany(x => x.Ggns).Cascade.All();
        }
    }
}
