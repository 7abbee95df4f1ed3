/*
 * Exposes Crud's static operations for Caixa entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioCaixa : Crud<Caixa>
    {
        
    }
}
