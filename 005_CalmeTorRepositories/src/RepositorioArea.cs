/*
 * Exposes Crud's static operations for Area entities, adding nothing of its own.
 */
using CalmeTor.Data.Entidades;

namespace CalmeTor.Repositories
{
    public class RepositorioArea : Crud<Area>
    {
    }
}
