/*
 * Exposes Crud's static operations for Lcode entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioLcode : Crud<Lcode>
    {
        
    }
}
