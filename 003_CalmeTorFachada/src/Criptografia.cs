using System;
using System.Linq;
using System.Security.Cryptography;

namespace CalmeTor.Crypt
{
    /// <summary>
    /// One-way hash for user passwords: PBKDF2 (SHA-256) with a random salt for each password, kept as
    /// Base64 text of the salt followed by the hash. A stored password cannot be turned back into its
    /// text; Confere checks a typed one against it.
    /// </summary>
    public class Criptografia
    {
        private const int TamanhoSal = 16;
        private const int TamanhoHash = 32;
        private const int Iteracoes = 10000;

        public string GeraHash(string texto)
        {
            var sal = new byte[TamanhoSal];
            using (var gerador = RandomNumberGenerator.Create())
            {
                gerador.GetBytes(sal);
            }
            return Convert.ToBase64String(sal.Concat(Hash(texto, sal)).ToArray());
        }

        public bool Confere(string texto, string guardado)
        {
            var dados = Convert.FromBase64String(guardado);
            if (dados.Length != TamanhoSal + TamanhoHash)
                return false;

            var hash = Hash(texto, dados.Take(TamanhoSal).ToArray());
            var diferenca = 0;
            for (var i = 0; i < TamanhoHash; i++)
                diferenca |= hash[i] ^ dados[TamanhoSal + i];
            return diferenca == 0;
        }

        private static byte[] Hash(string texto, byte[] sal)
        {
            using (var derivador = new Rfc2898DeriveBytes(texto, sal, Iteracoes, HashAlgorithmName.SHA256))
            {
                return derivador.GetBytes(TamanhoHash);
            }
        }
    }
}
