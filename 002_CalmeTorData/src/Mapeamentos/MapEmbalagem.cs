/*
 * Maps Embalagem to the Embalagens table with FluentNHibernate, using plain columns, two
 * references and four many-to-many collections through join tables. Every reference and collection
 * is loaded eagerly. Reading one packaging therefore also loads its TipoEmbalagem, Variedade,
 * Caixas, Calibres, Cores and Sacolas.
 */
using FluentNHibernate.Mapping;
using CalmeTor.Data.Entidades;

namespace CalmeTor.Data.Mapeamentos
{
    public class MapEmbalagem : ClassMap<Embalagem>
    {
        public MapEmbalagem()
        {
            Table("Embalagens");
            Id(x => x.EmbalagemId);
            Map(x => x.Nome).Not.Nullable();
            Map(x => x.Ean);
            Map(x => x.Sscc);
            Map(x => x.Peso);
            Map(x => x.MargemEtqEuropa);
            Map(x => x.FonteEtqEuropa);
            Map(x => x.IsCaixaCumbuca).Not.Nullable();
            Map(x => x.Usa);
            Map(x => x.Europa);
            // Default("1") is the column's default in a schema generated from this map.
            Map(x => x.Ativo).Not.Nullable().Default("1");
            Map(x => x.MargemEtqEuropaPplb);
            Map(x => x.EmbalagemPridatro);
            Map(x => x.DescricaoPridatro);
            Map(x => x.EanPridatro);
            
            // NotFound.Ignore turns a key with no matching TipoEmbalagem row into null instead of
            // an error. Variedade, on the next line, has no such rule.
            References(x => x.TipoEmbalagem).NotFound.Ignore().Not.LazyLoad();
            References(x => x.Variedade).Not.LazyLoad();

            HasManyToMany(x => x.Caixas)
               .Table("EmbalagemCaixa")
               .NotFound.Ignore()
               .Not.LazyLoad();
            HasManyToMany(x => x.Calibres)
               .Table("EmbalagemCalibre")
               .NotFound.Ignore()
               .Not.LazyLoad();
            HasManyToMany(x => x.Cores)
               .Table("EmbalagemCor")
               .NotFound.Ignore()
               .Not.LazyLoad();
            HasManyToMany(x => x.Sacolas)
               .Table("EmbalagemSacola")
               .NotFound.Ignore()
               .Not.LazyLoad();
        }
    }
}
