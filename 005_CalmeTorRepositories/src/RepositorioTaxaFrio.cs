/*
 * Exposes Crud's static operations for TaxaFrio entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioTaxaFrio : Crud<TaxaFrio>
    {
        
    }
}
