/*
 * Maps Versao to a table also named Versao, holding only an id and Numero.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapVersao : ClassMap<Versao>
    {
        public MapVersao()
        {
            Table("Versao");
            Id(x => x.VersaoId);
            Map(x => x.Numero);
        }
    }
}
