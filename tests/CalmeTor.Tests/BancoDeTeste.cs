using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace CalmeTor.Tests
{
    /// <summary>
    /// Makes a fresh CalmeTor.db from the shipped CalmeTor.sql in the test output folder, before the
    /// first GerenciadorBD.Instance; every test that touches the database runs in this collection.
    /// </summary>
    public class BancoDeTeste
    {
        public BancoDeTeste()
        {
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            var banco = Path.Combine(pasta, "CalmeTor.db");
            File.Delete(banco);
            using (var conexao = new SQLiteConnection("Data Source=" + banco))
            {
                conexao.Open();
                using (var comando = conexao.CreateCommand())
                {
                    comando.CommandText = File.ReadAllText(Path.Combine(pasta, "CalmeTor.sql"));
                    comando.ExecuteNonQuery();
                }
            }
        }
    }

    [CollectionDefinition("Banco")]
    public class ColecaoBanco : ICollectionFixture<BancoDeTeste> { }
}
