/*
 * Reads the Versao row with id 1 from the current session, or null when that row does not exist.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioVersao
    {
        public static Versao Obter()
        {
            return GerenciadorBD.Instance.SessaoAtual().Get<Versao>(1);
        }
    }
}
