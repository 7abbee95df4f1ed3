/*
 * Exposes Crud's static operations for Calibre entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioCalibre : Crud<Calibre>
    {
        
    }
}
