/*
 * Browser is value 0, the default for an unset State.
 */
namespace CalmeTor.Data.Enumeradores
{
   public enum State
   { 
      Browser,
      Insert,
      Update,
      Delete
   }
}
