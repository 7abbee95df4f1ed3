/*
 * Exposes Crud's static operations for Acesso entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioAcesso : Crud<Acesso>
    {
        
    }
}
