/*
 * Exposes Crud's static operations for Sacola entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioSacola : Crud<Sacola>
    {
        
    }
}
