/*
 * Exposes Crud's static operations for Variedade entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioVariedade : Crud<Variedade>
    {
        
    }
}
