/*
 * Maps Sacola to the Sacolas table. Unlike Caixa and Cor, no column is marked required and Ativo
 * has no default.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapSacola : ClassMap<Sacola>
    {
        public MapSacola()
        {
            Table("Sacolas");
            Id(x => x.SacolaId);
            Map(x => x.Nome);
            Map(x => x.Sigla);
            Map(x => x.DescricaoEtiquetaUsa);
            Map(x => x.Ativo);

            // Links to Embalagem through the EmbalagemSacola join table; missing Embalagem rows do
            // not raise an error.
            HasManyToMany(x => x.Embalagens)
                .Table("EmbalagemSacola")
                .NotFound.Ignore();
        }
    }
}
