/*
 * Exposes Crud's static operations for Importador entities; its declared regions are still empty.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioImportador : Crud<Importador>
    {
        #region Métodos
        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
