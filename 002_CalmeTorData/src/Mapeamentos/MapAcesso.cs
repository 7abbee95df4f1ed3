/*
 * Maps Acesso to the Acessos table; Numero and the Usuario reference are required, so an Acesso
 * cannot be saved without both.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapAcesso : ClassMap<Acesso>
    {
        public MapAcesso()
        {
            Table("Acessos");
            Id(x => x.AcessoId);
            Map(x => x.Descricao);
            Map(x => x.Numero).Not.Nullable();
            References(x => x.Usuario).Not.Nullable();
        }
    }
}
