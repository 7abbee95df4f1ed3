using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CalmeTor.Crypt
{
    /// <summary>
    /// Reversible cipher for user passwords: AES with a key and IV derived from the user's login,
    /// text in and Base64 text out.
    /// </summary>
    public class Criptografia
    {
        private static readonly byte[] Sal = Encoding.UTF8.GetBytes("CalmeTor.Usuario");

        private readonly byte[] _chave;
        private readonly byte[] _vetor;

        public Criptografia(string login)
        {
            using (var derivador = new Rfc2898DeriveBytes(login ?? "", Sal, 1000))
            {
                _chave = derivador.GetBytes(32);
                _vetor = derivador.GetBytes(16);
            }
        }

        public string Encrypt(string texto)
        {
            using (var aes = Aes.Create())
            using (var cifrador = aes.CreateEncryptor(_chave, _vetor))
            {
                var dados = Encoding.UTF8.GetBytes(texto);
                return Convert.ToBase64String(cifrador.TransformFinalBlock(dados, 0, dados.Length));
            }
        }

        public string Decrypt(string texto)
        {
            using (var aes = Aes.Create())
            using (var decifrador = aes.CreateDecryptor(_chave, _vetor))
            {
                var dados = Convert.FromBase64String(texto);
                return Encoding.UTF8.GetString(decifrador.TransformFinalBlock(dados, 0, dados.Length));
            }
        }
    }
}
