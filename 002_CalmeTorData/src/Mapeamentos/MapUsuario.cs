/*
 * Maps Usuario to the Usuarios table, with a unique Login, a one-to-many Acessos collection and a
 * many-to-one link to Produtor. MudaProdutor defaults to 0 and Ativo to 1.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapUsuario : ClassMap<Usuario>
    {
        public MapUsuario()
        {
            Table("Usuarios");
            Id(x => x.UsuarioId);
            // Unique adds a constraint in generated schema, so two users cannot share the same
            // Login.
            Map(x => x.Login).Unique();
            Map(x => x.Nome);
            Map(x => x.Senha);
            Map(x => x.DataCadastro);
            Map(x => x.DataCancelamento);
            Map(x => x.MudaProdutor).Not.Nullable().Default("0");
            Map(x => x.Ativo).Not.Nullable().Default("1");
            
            // No cascade is set, so Acessos must be saved on their own.
            HasMany(x => x.Acessos);
            References(x => x.Produtor);
        }
    }
}
