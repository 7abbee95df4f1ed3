/*
 * Exposes Crud's static operations for Produtor entities; its regions are still empty.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioProdutor : Crud<Produtor>
    {
        #region Métodos
        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
