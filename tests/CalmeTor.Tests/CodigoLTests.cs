using System;
using CalmeTor.WPF.Utils;
using Xunit;

namespace CalmeTor.Tests
{
    public class CodigoLTests
    {
        [Fact]
        public void CodigoLDaColheitaDe1DeMarcoDe2019()
        {
            // Aviso = colheita + 9 = domingo 10/03/2019; a segunda dessa semana (04/03) é a semana 10.
            Assert.Equal("191010EXP007", CodigoL.Calcula(new DateTime(2019, 3, 1), "EXP", 7));
        }

        [Fact]
        public void Semana53ViraSemana01DoAnoSeguinte()
        {
            // Aviso = terça 31/12/2019; a segunda 30/12 cai na semana 53, que passa a 01 de 2020.
            Assert.Equal("200131EXP012", CodigoL.Calcula(new DateTime(2019, 12, 22), "EXP", 12));
        }
    }
}
