/*
 * A persisted colour record with an id, a name, a short code and an active flag, plus the
 * packagings that use it. The constructor sets up the list empty, so a new object starts with a
 * usable collection.
 */
using System;
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
   public class Cor
   {
      #region Declarações

      private int _corId;
      private String _nome;
      private String _sigla;
      private Boolean _ativo;

      #endregion

      #region Construtores

      public Cor()
      {
         _embalagens = new List<Embalagem>();
      }

      #endregion

      #region Propriedades

      public virtual IList<Embalagem> Embalagens
      {
         get { return _embalagens; }
         set { _embalagens = value; }
      }

      private IList<Embalagem> _embalagens;

      public virtual int CorId
      {
         get { return _corId; }
         set { _corId = value; }
      }

      public virtual String Nome
      {
         get { return _nome; }
         set { _nome = value; }
      }

      public virtual String Sigla
      {
         get { return _sigla; }
         set { _sigla = value; }
      }

      public virtual Boolean Ativo
      {
         get { return _ativo; }
         set { _ativo = value; }
      }

      #endregion
      #region Metodos

      public override String ToString()
      {
         // Uses the same layout as Caixa: Sigla "A" with Nome "Amarelo" gives "A   | Amarelo". A
         // null Sigla throws here.
         return Sigla.PadRight(3, ' ') + " | " + Nome;
      }

      #endregion
   }
}
