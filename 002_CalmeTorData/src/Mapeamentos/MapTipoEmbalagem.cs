/*
 * Maps TipoEmbalagem to the TipoEmbalagem table; Nome and Ativo are both required, and generated
 * schema defaults Ativo to 1.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapTipoEmbalagem : ClassMap<TipoEmbalagem>
    {
        public MapTipoEmbalagem()
        {
            Table("TipoEmbalagem");
            Id(x => x.TipoEmbalagemId);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Ativo).Not.Nullable().Default("1");
        }
    }
}
