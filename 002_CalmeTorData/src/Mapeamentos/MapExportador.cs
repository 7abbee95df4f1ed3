/*
 * Maps Exportador to the Exportadores table with Fluent NHibernate, requiring Nome, Sigla and
 * Ativo; in generated schema Ativo defaults to 1.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapExportador : ClassMap<Exportador>
    {
        public MapExportador()
        {
            Table("Exportadores");
            Id(x => x.ExportadorId);
            Map(x => x.Codigo);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Sigla).Not.Nullable();
            Map(x => x.Ativo).Not.Nullable().Default("1");            
            // Cascade.All carries saves, updates and deletes of an Exportador on to its
            // Produtores.
            HasMany(x => x.Produtores).Cascade.All();
        }
    }
}
