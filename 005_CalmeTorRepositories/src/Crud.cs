/*
 * Static create, read, update and delete operations for entity type T, each run on the session
 * GerenciadorBD keeps for the current call context. Save, Update and Delete only queue changes in
 * that session, and these reach the database when it is flushed, as by FecharSessao or a committed
 * transaction.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace CalmeTor.Repositories
{
    public class Crud<T>
    {
        #region Metodos

        public static T Inserir(T t)
        {
            GerenciadorBD.Instance.SessaoAtual().Save(t);
            return t;
        }
        
        public static T Atualizar(T t)
        {
            GerenciadorBD.Instance.SessaoAtual().Update(t);
            return t;
        }

        public static void Excluir(T t)
        {
            GerenciadorBD.Instance.SessaoAtual().Delete(t);
        }

        public static T ObterPorId(int id)
        {
            return GerenciadorBD.Instance.SessaoAtual().Get<T>(id);
        }

        public static IList<T> ObterTodos()
        {
            var c = GerenciadorBD.Instance.SessaoAtual().CreateCriteria(typeof(T));
            return c.List<T>();
        }

        public static T ObterPor(string field, string value)
        {
            var c = GerenciadorBD.Instance.SessaoAtual().CreateCriteria(typeof(T))
                .Add(Restrictions.Eq(field, value));
            // Returns the default of T when no row matches, and throws when more than one row has
            // that field value.
            return c.UniqueResult<T>();
        }

        #endregion
    }
}
