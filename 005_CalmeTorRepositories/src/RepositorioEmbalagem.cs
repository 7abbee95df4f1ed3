/*
 * Exposes Crud's static operations for Embalagem entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioEmbalagem : Crud<Embalagem>
    {
        
    }
}
