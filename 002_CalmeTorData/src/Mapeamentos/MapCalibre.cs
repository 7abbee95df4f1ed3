/*
 * Maps Calibre to the Calibres table. Nome, Sigla and Ativo are required, with Ativo defaulting to
 * 1 in the generated schema; SiglaUsa and NumeroPallet may be empty.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapCalibre : ClassMap<Calibre>
    {
        public MapCalibre()
        {
            Table("Calibres");
            Id(x => x.CalibreId);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Sigla).Not.Nullable();
            Map(x => x.SiglaUsa);
            Map(x => x.NumeroPallet);
            Map(x => x.Ativo).Not.Nullable().Default("1");

            // Shares the EmbalagemCalibre join table with Embalagem; missing Embalagem rows are
            // ignored on load.
            HasManyToMany(x => x.Embalagens)
                .Table("EmbalagemCalibre")
                .NotFound.Ignore();
        }
    }
}
