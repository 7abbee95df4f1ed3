/*
 * Builds one NHibernate session factory over a SQLite file in the application folder, with
 * mappings taken from CalmeTor.Data.dll, and hands out one session and one transaction per call
 * context. If the factory build fails, the messages are appended to logs/bdlog.log and the
 * exception is rethrown. SessaoAtual opens a session lazily and stores it in CallContext, so every
 * repository call in the same context shares it. IniciarTransacao, ConfirmarTransacao and
 * CancelarTransacao drive a transaction on that session, while LimparSessao and FecharSessao drop
 * the session so the next call opens a fresh one.
 */
using System;
using System.Data;
using System.IO;
using NHibernate;
using NHibernate.Cfg;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Context;
using System.Reflection;

namespace CalmeTor.Repositories
{
    public sealed class GerenciadorBD
    {
        private const string TransactionKey = "CONTEXT_TRANSACTION";
        private const string SessionKey = "CONTEXT_SESSION";

        #region VarPrivadas

        private ISessionFactory _sessionFactory;

        #endregion

        #region Propriedades

        private ITransaction ContextTransaction
        {
            // CallContext.SetData keeps the value with the current thread's call context, so
            // different threads do not share a transaction or session; it stays null until
            // something is stored.
            get { return System.Runtime.Remoting.Messaging.CallContext.GetData(TransactionKey) as ITransaction; }
            set { System.Runtime.Remoting.Messaging.CallContext.SetData(TransactionKey, value); }
        }

        private ISession ContextSession
        {
            get { return System.Runtime.Remoting.Messaging.CallContext.GetData(SessionKey) as ISession; }
            set { System.Runtime.Remoting.Messaging.CallContext.SetData(SessionKey, value); }
        }
        #endregion

        #region Instância

        public static GerenciadorBD Instance
        {
            get { return Nested.NHibernateSessionManager; }
        }

        public GerenciadorBD()
        {
            IniciarFabricaSessao();
        }
        #endregion

        #region Métodos

        private void IniciarFabricaSessao()
        {
            try
            {
                var assemblyDados =
                    Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalmeTor.Data.dll"));
                _sessionFactory =
                    Fluently.Configure().Database(
                        SQLiteConfiguration.Standard.UsingFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                            "CalmeTor.db")))
                        .Mappings(m => m.FluentMappings.AddFromAssembly(assemblyDados))
                        .BuildSessionFactory();
            }
            catch (Exception exc)
            {
                var pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"logs/");
                var arquivo = Path.Combine(pasta, @"bdlog.log");
                Directory.CreateDirectory(pasta);
                // Exceptions are logged innermost first, so for A wrapping B the file gets B's
                // message, a newline, then A's message and a newline.
                var mensagem = TratarRecursaoExcecao(exc);

                // The file is opened in append mode, so messages from earlier failed starts are
                // kept.
                var sw = new StreamWriter(arquivo, true);
                sw.Write(mensagem);
                sw.Close();

                throw;
            }
        }

        /// <summary>
        /// Recurses down InnerException before adding its own message, which puts the root cause on
        /// the first line.
        /// </summary>
        private static string TratarRecursaoExcecao(Exception exception)
        {
            var strRetorno = "";
            if (exception.InnerException != null)
            {
                strRetorno += TratarRecursaoExcecao(exception.InnerException);
            }
            strRetorno += exception.Message + System.Environment.NewLine;
            return strRetorno;
        }

        public ISession SessaoAtual()
        {
            return ObterSessao(null);
        }

        #region SESSAO

        /// <summary>
        /// Reuses the session stored for the context and opens one only when none is stored,
        /// passing the interceptor when one is given.
        /// </summary>
        private ISession ObterSessao(IInterceptor interceptor)
        {
            var session = ContextSession;
            if (session == null)
            {
                session = interceptor != null
                    ? _sessionFactory.OpenSession(interceptor)
                    : _sessionFactory.OpenSession();
                ContextSession = session;
            }
            return session;
        }

        /// <summary>
        /// Detaches all loaded entities without flushing and then forgets the session without
        /// closing it, so the next SessaoAtual opens another.
        /// </summary>
        public void LimparSessao()
        {
            var session = ContextSession;
            if (session != null && session.IsOpen)
            {
                session.Clear();
            }
            ContextSession = null;
        }

        public void FecharSessao()
        {
            var session = ContextSession;
            // Dropped first, so a session whose flush fails is neither kept nor reused.
            ContextSession = null;
            if (session != null && session.IsOpen)
            {
                // Flushing before Close writes pending changes; outside a transaction they are not
                // rolled back. The session is closed even when the flush fails.
                try
                {
                    session.Flush();
                }
                finally
                {
                    session.Close();
                }
            }
        }

        #endregion

        #region Transacao

        /// <summary>
        /// At most one transaction is stored per context, and repeated calls while one is stored do
        /// nothing.
        /// </summary>
        public void IniciarTransacao()
        {
            var transaction = ContextTransaction;
            if (transaction == null)
            {
                transaction = SessaoAtual().BeginTransaction();
                ContextTransaction = transaction;
            }
        }

        /// <summary>
        /// Commits only an open transaction and returns quietly when none is stored; on a
        /// HibernateException it rolls back, clears the session and rethrows.
        /// </summary>
        public void ConfirmarTransacao()
        {
            var transaction = ContextTransaction;
            try
            {
                if (HasOpenTransaction())
                {
                    transaction.Commit();
                    ContextTransaction = null;
                }
            }
            catch (HibernateException)
            {
                CancelarTransacao();
                throw;
            }
        }

        private bool HasOpenTransaction()
        {
            var transaction = ContextTransaction;
            // A transaction that was already committed or rolled back counts as not open, so
            // commit or rollback is never attempted on it twice.
            return transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack;
        }

        /// <summary>
        /// Does nothing without an open transaction; after a rollback the session is cleared so
        /// entities holding rolled-back changes are not flushed later.
        /// </summary>
        public void CancelarTransacao()
        {
            var transaction = ContextTransaction;
            if (HasOpenTransaction())
            {
                transaction.Rollback();
                ContextTransaction = null;
                LimparSessao();
            }
        }
        #endregion

        #region Classe Auxiliar

        private static void GerarSchema(Configuration config)
        {
            new SchemaExport(config).SetOutputFile("Teste.sql").Create(true, true);
        }

        #endregion

        /// <summary>
        /// Holding the instance in a nested class's static field defers building the session
        /// factory until Instance is first read, and the runtime runs this static constructor once
        /// per application domain; if it throws, every later read of Instance fails with a
        /// TypeInitializationException.
        /// </summary>
        private class Nested
        {
            internal static readonly GerenciadorBD NHibernateSessionManager;

            static Nested()
            {
                NHibernateSessionManager = new GerenciadorBD();
            }
        }

        #endregion
    }
}
