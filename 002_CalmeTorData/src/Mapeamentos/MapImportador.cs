/*
 * Maps Importador to the Importadores table. Unlike the Caixa, Calibre and Cor maps, none of its
 * columns is marked required.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapImportador : ClassMap<Importador>
    {
        public MapImportador()
        {
            Table("Importadores");
            Id(x => x.ImportadorId);
            Map(x => x.Codigo);
            Map(x => x.Nome);
            Map(x => x.Sigla);
            Map(x => x.GgnCaixa);
            Map(x => x.GgnCumbuca);
            Map(x => x.EtiquetaOharu);
            Map(x => x.EtiquetaEuropa);
            Map(x => x.Ativo);
            // Lcode has no NotFound.Ignore, so a key to a missing Lcode row raises an error when
            // loaded.
            References<Lcode>(x => x.Lcode);
        }
    }
}
