/*
 * Exposes Crud's static operations for Ggn entities; its regions are still empty.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioGgn : Crud<Ggn>
    {
        #region Metodos
        #endregion

        #region Métodos Auxiliares
        #endregion
    }
}
