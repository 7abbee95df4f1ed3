/*
 * Exposes Crud's static operations for TipoEmbalagem entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioTipoEmbalagem : Crud<TipoEmbalagem>
    {
        
    }
}
