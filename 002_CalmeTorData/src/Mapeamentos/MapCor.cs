/*
 * Maps Cor to the Cores table. Nome, Sigla and Ativo are required, and Ativo defaults to 1 in the
 * generated schema.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapCor : ClassMap<Cor>
    {
        public MapCor()
        {
            Table("Cores");
            Id(x => x.CorId);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Sigla).Not.Nullable();
            Map(x => x.Ativo).Not.Nullable().Default("1");

            // Links to Embalagem through the EmbalagemCor join table; join rows pointing at
            // missing Embalagem rows do not raise an error.
            HasManyToMany(x => x.Embalagens)
                .Table("EmbalagemCor")
                .NotFound.Ignore();
        }
    }
}
