/*
 * A persisted box record with an id, a name, a short code and an active flag, plus the packagings
 * linked to it. Its members are virtual, as NHibernate needs for proxies.
 */
using System;
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
   public class Caixa
   {
      #region Declarações

      private int _caixaId;
      private String _nome;
      private String _sigla;
      private Boolean _ativo;

      #endregion

      #region Construtores

      public Caixa()
      {
         // A new box starts with an empty list, so Embalagens is not null before anything is
         // added.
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

      public virtual int CaixaId
      {
         get { return _caixaId; }
         set { _caixaId = value; }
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
         // Pads Sigla to at least 3 characters: Sigla "CX" with Nome "Caixa" gives "CX  | Caixa".
         // A longer Sigla is kept whole, and Sigla must not be null here.
         return Sigla.PadRight(3, ' ') + " | " + Nome;
      }

      #endregion
   }
}
