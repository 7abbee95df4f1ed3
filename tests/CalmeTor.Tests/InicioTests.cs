/*
 * Checks the startup checks: the accepted database version, login through AuthManager against
 * stored users, and the date range that Trava accepts.
 */
using System;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using Xunit;

namespace CalmeTor.Tests
{
    /// <summary>
    /// The Banco collection keeps these tests from running in parallel with the other database
    /// tests.
    /// </summary>
    [Collection("Banco")]
    public class InicioTests
    {
        [Fact]
        public void VersaoDoBancoEntregueEhDois()
        {
            Assert.True(Fachada.Fachada.ChecaVersaoBd(2));
            Assert.False(Fachada.Fachada.ChecaVersaoBd(3));
        }

        [Fact]
        public void LoginAceitaSenhaCertaERecusaErradaEDesconhecido()
        {
            var usuario = new Usuario { Login = "maria", Nome = "Maria", Senha = "s3nha", DataCadastro = DateTime.Today, Ativo = true };
            Assert.NotNull(Fachada.Fachada.InserirUsuario(usuario));

            // Only a known, active user with the matching password is accepted.
            Assert.True(AuthManager.Validates("maria", "s3nha"));
            Assert.False(AuthManager.Validates("maria", "outra"));
            Assert.False(AuthManager.Validates("joao", "s3nha"));

            var inativo = new Usuario { Login = "ana", Nome = "Ana", Senha = "s3nha", DataCadastro = DateTime.Today, Ativo = false };
            Assert.NotNull(Fachada.Fachada.InserirUsuario(inativo));
            // A correct password does not help a user who is not active.
            Assert.False(AuthManager.Validates("ana", "s3nha"));
        }

        [Fact]
        public void TravaAceitaAteOFimDe2019()
        {
            // The asserts set the accepted range from 2014-01-01 through 2019-12-31, and both ends
            // are included.
            Assert.True(Trava.DataValida(new DateTime(2019, 12, 31)));
            Assert.False(Trava.DataValida(new DateTime(2020, 1, 1)));
            Assert.True(Trava.DataValida(new DateTime(2014, 1, 1)));
            Assert.False(Trava.DataValida(new DateTime(2013, 12, 31)));
        }
    }
}
