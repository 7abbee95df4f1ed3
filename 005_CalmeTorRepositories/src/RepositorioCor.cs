/*
 * Exposes Crud's static operations for Cor entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioCor : Crud<Cor>
    {
        
    }
}
