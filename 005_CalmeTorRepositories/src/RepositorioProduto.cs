/*
 * Adds a product lookup to the inherited operations: weight is always matched, and variety, color,
 * caliber, bag and box are matched only when they are given. It returns the first match, or null
 * when no product fits.
 */
using System;
using CalmeTor.Data.Entidades;
using NHibernate.Criterion;

namespace CalmeTor.Repositories
{
    public class RepositorioProduto : Crud<Produto>
    {
        #region Métodos

        public static Produto ObterProdutoPorPesVarCorCalCaiSac(int peso, String variedade, String cor, String calibre,
            String caixa, String sacola)
        {
            var c = GerenciadorBD.Instance.SessaoAtual().CreateCriteria(typeof(Produto));
            c.Add(Restrictions.Eq("Peso", peso));
            // With the result limited to one row, UniqueResult returns the first match instead of
            // throwing when several products match.
            c.SetMaxResults(1);

            if (!String.IsNullOrEmpty(variedade))
            {
                c.Add(Restrictions.Eq("Variedade", variedade));
            }

            if (!String.IsNullOrEmpty(cor))
            {
                c.Add(Restrictions.Eq("Cor", cor));
            }

            if (!String.IsNullOrEmpty(calibre))
            {
                c.Add(Restrictions.Eq("Calibre", calibre));
            }

            if (!String.IsNullOrEmpty(sacola))
            {
                c.Add(Restrictions.Eq("Sacola", sacola));
            }

            // Unlike the other filters, caixa is skipped only when null, so an empty string still
            // adds a condition that Caixa equals "".
            if (caixa != null)
            {
                c.Add(Restrictions.Eq("Caixa", caixa));
            }

            return c.UniqueResult() as Produto;
        }

        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
