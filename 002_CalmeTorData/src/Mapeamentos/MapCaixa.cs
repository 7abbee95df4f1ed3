/*
 * Maps Caixa to the Caixas table. Nome, Sigla and Ativo are required, and Ativo defaults to 1 in
 * the generated schema.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapCaixa : ClassMap<Caixa>
    {
        public MapCaixa()
        {
            Table("Caixas");
            Id(x => x.CaixaId);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Sigla).Not.Nullable();
            Map(x => x.Ativo).Not.Nullable().Default("1");

            // Links to Embalagem through the EmbalagemCaixa join table; with NotFound.Ignore, a
            // join row pointing at a missing Embalagem does not raise an error.
            HasManyToMany(x => x.Embalagens)
                .Table("EmbalagemCaixa")
                .NotFound.Ignore();
        }
    }
}
