/*
 * Exposes Crud's static operations for Exportador entities; its declared regions are still empty.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioExportador : Crud<Exportador>
    {
        #region Métodos
        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
