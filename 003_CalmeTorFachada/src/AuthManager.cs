/*
 * Checks a login and password against the user stored under that login and, on success, keeps that
 * user as the logged-in one.
 */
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
            CalmeTor.Crypt.Criptografia crip = new Criptografia();

            Usuario user = Crud<Usuario>.ObterPor("Login", login);

            // An inactive user is refused like a wrong password.
            if (user != null && user.Ativo && crip.Confere(senha, user.Senha))
            {
                // A failed attempt leaves the previous logged-in user unchanged.
                Fachada.UsuarioLogado = user;
                return true;
            }
            return false;
        }
    }
}
