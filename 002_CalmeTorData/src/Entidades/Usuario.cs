/*
 * Usuario holds a login account: Login, Nome and Senha, a creation date and an optional
 * cancellation date, Ativo and MudaProdutor flags, a link to one Produtor, and its Acesso entries.
 * MapAcesso ties each Acesso back to a Usuario with a required reference.
 */
using System;
using System.Collections.Generic;

namespace CalmeTor.Data.Entidades
{
    public class Usuario
    {
        private int _usuarioId;
        private string _login;
        private string _nome;
        private string _senha;
        /// <summary>
        /// A DateTime left unset reads as DateTime.MinValue, so a new Usuario has no real
        /// DataCadastro until one is assigned.
        /// </summary>
        private DateTime _dataCadastro;
        /// <summary>
        /// Nullable: null means no cancellation date is recorded. Nothing here keeps this date in
        /// step with Ativo.
        /// </summary>
        private DateTime? _dataCancelamento;
        private bool _ativo;
        private bool _mudaProdutor;
        
        private Produtor _produtor;

        private IList<Acesso> _acessos;

        public Usuario() 
        {            
            // Empty on creation, so Acesso entries can be added at once.
            _acessos = new List<Acesso>();
        }

        public virtual int UsuarioId
        {
            get { return _usuarioId; }
            set { _usuarioId = value; }
        }

        public virtual string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual string Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        public virtual DateTime DataCadastro
        {
            get { return _dataCadastro; }
            set { _dataCadastro = value; }
        }
        
        public virtual DateTime? DataCancelamento
        {
            get { return _dataCancelamento; }
            set { _dataCancelamento = value; }
        }

        public virtual bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public virtual IList<Acesso> Acessos
        {
            get { return _acessos; }
            set { _acessos = value; }
        }

        public virtual Produtor Produtor
        {
            get { return _produtor; }
            set { _produtor = value; }
        }

        public virtual bool MudaProdutor
        {
            get { return _mudaProdutor; }
            set { _mudaProdutor = value; }
        }
    }
}
