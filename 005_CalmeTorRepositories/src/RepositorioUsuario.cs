/*
 * Adds a lookup of a Usuario by its Login value to the inherited operations.
 */
using CalmeTor.Data.Entidades;
using NHibernate.Criterion;

namespace CalmeTor.Repositories
{
    public class RepositorioUsuario : Crud<Usuario>
    {
        #region Métodos
        public static Usuario ObterPorLogin(string login)
        {
            var c = GerenciadorBD.Instance.SessaoAtual().CreateCriteria(typeof(Usuario))
                .Add(Restrictions.Eq("Login", login));
            // Returns null when no user has that login, and throws when more than one does.
            return c.UniqueResult<Usuario>();
        }
        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
