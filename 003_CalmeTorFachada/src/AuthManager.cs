using System;

using CalmeTor.Crypt;
using CalmeTor.Data.Entidades;
using CalmeTor.Repositories;

namespace CalmeTor.Fachada
{
    public static class AuthManager
    {

        public static bool Validates(string login, string senha)
        {
            CalmeTor.Crypt.Criptografia crip = new Criptografia(login);
            string senhaC = crip.Encrypt(senha);

            Usuario user = Crud<Usuario>.ObterPor("Login", login);

            if (user != null && senha.Equals(crip.Decrypt(user.Senha)))
            {
                Fachada.UsuarioLogado = user;
                return true;
            }
            return false;
        }
    }
}
