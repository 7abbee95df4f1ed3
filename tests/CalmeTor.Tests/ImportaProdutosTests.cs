using System;
using System.Collections.Generic;
using System.IO;
using CalmeTor.Repositories;
using Xunit;
using F = CalmeTor.Fachada.Fachada;

namespace CalmeTor.Tests
{
    [Collection("Banco")]
    public class ImportaProdutosTests
    {
        [Fact]
        public void ImportaCadaCampoDasColunasDigitadas()
        {
            // columns: 1-2 "01", id 3-8, name 9-20, weight 21-24, variety 25-26, calibre 27-28,
            // box 29-30, colour 31-32, bag 33-34
            var arquivo = Path.Combine(Path.GetTempPath(), "produtos" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(arquivo, new[]
            {
                "01830001UVA THOMPSON 4,5TH08CXVDSC",
                "01830002UVA CRIMSON  5,0CR10CBRXSB",
            });
            // as ImportaDados builds it: each field's start column minus one, then its end column,
            // in the order id, name, weight, variety, calibre, box, colour, bag; then the weight factor
            var colunas = new[] { 3, 8, 9, 20, 21, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34 };
            IList<int> pos = new List<int>();
            for (var i = 0; i < colunas.Length; i += 2)
            {
                pos.Add(colunas[i] - 1);
                pos.Add(colunas[i + 1]);
            }
            pos.Add(1000);

            try
            {
                Assert.True(F.ImportaProdutos(arquivo, pos));
            }
            finally
            {
                File.Delete(arquivo);
            }

            GerenciadorBD.Instance.LimparSessao();
            var p1 = F.ObterProdutoPorId(830001);
            Assert.Equal(new object[] { "UVA THOMPSON", 4500, "TH", "08", "CX", "VD", "SC" },
                new object[] { p1.Nome, p1.Peso, p1.Variedade, p1.Calibre, p1.Caixa, p1.Cor, p1.Sacola });
            var p2 = F.ObterProdutoPorId(830002);
            Assert.Equal(new object[] { "UVA CRIMSON", 5000, "CR", "10", "CB", "RX", "SB" },
                new object[] { p2.Nome, p2.Peso, p2.Variedade, p2.Calibre, p2.Caixa, p2.Cor, p2.Sacola });

            // a line whose id is already stored fails, even when the last line is imported
            File.WriteAllLines(arquivo, new[]
            {
                "01830001UVA THOMPSON 4,5TH08CXVDSC",
                "01830003UVA ITALIA   5,0IT10CBRXSB",
            });
            try
            {
                Assert.False(F.ImportaProdutos(arquivo, pos));
            }
            finally
            {
                File.Delete(arquivo);
            }
            GerenciadorBD.Instance.LimparSessao();
            Assert.Equal("UVA ITALIA", F.ObterProdutoPorId(830003).Nome);
        }
    }
}
