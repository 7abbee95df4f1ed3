/*
 * Tests create, change and delete for the registers through the static facade F, against the one
 * SQLite database that the Banco collection fixture builds before the first test. Each test
 * writes, calls NovaSessao, then reads back through a list or by id and asserts, so the checks see
 * what the database holds. The database and GerenciadorBD.Instance's session are shared by all
 * tests of the collection, which xUnit runs one at a time; rows are kept apart by distinct names
 * with the suffix U, or by codes, ids and weights that no other test here uses. Children such as
 * areas, GGNs and packaging links are saved through their parent, and two tests check that a
 * delete removes children too.
 */
using System;
using System.Linq;
using CalmeTor.Crypt;
using CalmeTor.Data.Entidades;
using CalmeTor.Fachada;
using CalmeTor.Repositories;
using Xunit;
using F = CalmeTor.Fachada.Fachada;

namespace CalmeTor.Tests
{
    /// <summary>
    /// Each register as its window drives the facade: an entity object for each save (id 0 for an
    /// insert), the selected row from the list for change and delete.
    /// LimparSessao before a read makes it come from the database, not from the session.
    /// </summary>
    [Collection("Banco")]
    public class CadastroTests
    {
        /// <summary>
        /// One value serves every test in the class: ToString("N") gives the GUID's 32 hex digits
        /// without hyphens and Substring keeps the first six, for example 3f2a9c, appended to names
        /// and logins so they do not repeat a name already in the database.
        /// </summary>
        private static readonly string U = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static void NovaSessao()
        {
            GerenciadorBD.Instance.LimparSessao();
        }

        /// <summary>
        /// Inserts an active variety named nome plus U with nome as its sigla, so "VA" gives Nome
        /// "VA3f2a9c" and Sigla "VA", and returns the facade's result, which callers use as the
        /// saved variety with its id.
        /// </summary>
        private static Variedade NovaVariedade(string nome)
        {
            return F.InserirVariedade(new Variedade { Nome = nome + U, Sigla = nome, Ativo = true });
        }

        private static Embalagem NovaEmbalagem(string nome, Variedade variedade)
        {
            // Picks the packaging type whose name is CAIXA in any letter case; First throws if the
            // database built from CalmeTor.sql has no such type, and then every test using this
            // helper fails.
            var tipo = F.ObterTodosTiposEmbalagens().First(x => x.Nome.ToUpper() == "CAIXA");
            return F.InserirEmbalagem(new Embalagem { Nome = nome + U, Peso = 4, Variedade = variedade, TipoEmbalagem = tipo, Ativo = true });
        }

        [Fact]
        public void CaixaInsereDuasVezesComOMesmoObjetoAlteraEExclui()
        {
            // One Caixa object is inserted twice: first as Caixa A, then, with its id reset, as
            // Caixa B.
            var caixa = new Caixa { Nome = "Caixa A" + U, Sigla = "CA", Ativo = true };
            Assert.NotNull(F.InserirCaixa(caixa));
            // InserirCaixa writes the new key back into the object passed in, so idA is read from
            // caixa itself before the object is reused.
            var idA = caixa.CaixaId;
            F.ObterTodasCaixas(); // ListarCaixas after the save, in the same session
            // Setting CaixaId back to 0 makes the second call an insert; the NotEqual below checks
            // it got its own key, and the read after the new session checks Caixa A still has its
            // name.
            caixa.CaixaId = 0;
            caixa.Nome = "Caixa B" + U;
            Assert.NotNull(F.InserirCaixa(caixa));
            Assert.NotEqual(idA, caixa.CaixaId);

            NovaSessao();
            var selecionada = F.ObterTodasCaixas().Single(x => x.CaixaId == idA);
            Assert.Equal("Caixa A" + U, selecionada.Nome);
            caixa.CaixaId = idA;
            // The update carries the Embalagens collection of the row just read, as the window
            // does with the selected row, so the stored packaging links go along with the changed
            // fields.
            caixa.Embalagens = selecionada.Embalagens;
            caixa.Nome = "Caixa C" + U;
            caixa.Ativo = false;
            Assert.NotNull(F.AtualizarCaixa(caixa));
            NovaSessao();
            // Both checks go through a fresh session, so the new name and the false Ativo are read
            // from the database.
            Assert.Equal("Caixa C" + U, F.ObterCaixaPorId(idA).Nome);
            Assert.False(F.ObterCaixaPorId(idA).Ativo);
            // ExcluirCaixa gets the entity as read by id, not the test's object, and reports
            // success as true; a lookup of the deleted id then gives null.
            Assert.True(F.ExcluirCaixa(F.ObterCaixaPorId(idA)));
            Assert.Null(F.ObterCaixaPorId(idA));
        }

        [Fact]
        public void CalibreSalvaAlteraEExclui()
        {
            // NumeroPallet is text, so "08" keeps its leading zero; the read-back below checks it
            // is stored as written.
            var calibre = new Calibre { Nome = "Calibre" + U, Sigla = "8", SiglaUsa = "8U", NumeroPallet = "08", Ativo = true };
            Assert.NotNull(F.InserirCalibre(calibre));
            NovaSessao();
            var selecionado = F.ObterTodosCalibres().Single(x => x.CalibreId == calibre.CalibreId);
            Assert.Equal("08", selecionado.NumeroPallet);
            // Only SiglaUsa changes; the test's own object is saved, with Embalagens taken from
            // the row read in the new session.
            calibre.SiglaUsa = "9U";
            calibre.Embalagens = selecionado.Embalagens;
            Assert.NotNull(F.AtualizarCalibre(calibre));
            NovaSessao();
            Assert.Equal("9U", F.ObterCalibrePorId(calibre.CalibreId).SiglaUsa);
            Assert.True(F.ExcluirCalibre(F.ObterCalibrePorId(calibre.CalibreId)));
            Assert.Null(F.ObterCalibrePorId(calibre.CalibreId));
        }

        [Fact]
        public void CorSalvaAlteraEExclui()
        {
            var cor = new Cor { Nome = "Cor" + U, Sigla = "VD", Ativo = true };
            Assert.NotNull(F.InserirCor(cor));
            NovaSessao();
            var selecionada = F.ObterTodasCores().Single(x => x.CorId == cor.CorId);
            cor.Sigla = "AM";
            // As in the other registers, the collection comes from the row read from the database
            // rather than from the object the test built.
            cor.Embalagens = selecionada.Embalagens;
            Assert.NotNull(F.AtualizarCor(cor));
            NovaSessao();
            Assert.Equal("AM", F.ObterCorPorId(cor.CorId).Sigla);
            Assert.True(F.ExcluirCor(F.ObterCorPorId(cor.CorId)));
            Assert.Null(F.ObterCorPorId(cor.CorId));
        }

        [Fact]
        public void SacolaSalvaAlteraEExclui()
        {
            var sacola = new Sacola { Nome = "Sacola" + U, Sigla = "SC", DescricaoEtiquetaUsa = "BAG", Ativo = true };
            Assert.NotNull(F.InserirSacola(sacola));
            NovaSessao();
            var selecionada = F.ObterTodasSacolas().Single(x => x.SacolaId == sacola.SacolaId);
            // DescricaoEtiquetaUsa is the field changed here, BAG to SACK, and the one read back
            // after a new session.
            sacola.DescricaoEtiquetaUsa = "SACK";
            sacola.Embalagens = selecionada.Embalagens;
            Assert.NotNull(F.AtualizarSacola(sacola));
            NovaSessao();
            Assert.Equal("SACK", F.ObterSacolaPorId(sacola.SacolaId).DescricaoEtiquetaUsa);
            Assert.True(F.ExcluirSacola(F.ObterSacolaPorId(sacola.SacolaId)));
            Assert.Null(F.ObterSacolaPorId(sacola.SacolaId));
        }

        [Fact]
        public void VariedadeInativaPassaSeuAtivoAsEmbalagensEExclui()
        {
            // A variety with one active packaging pointing to it.
            var variedade = NovaVariedade("VA");
            var embalagem = NovaEmbalagem("Emb VA", variedade);

            variedade.Ativo = false;
            // Saving the variety inactive is not relied on to reach its packagings: the loop below
            // sets each of them inactive and saves it.
            Assert.NotNull(F.AtualizarVariedade(variedade));
            // ToList fixes the set of packagings before the loop saves any of them; the filter
            // compares variety ids, so only packagings of this variety change.
            foreach (var e in F.ObterTodasEmbalagens().Where(x => x.Variedade.VariedadeId.Equals(variedade.VariedadeId)).ToList())
            {
                e.Ativo = false;
                Assert.NotNull(F.AtualizarEmbalagem(e));
            }
            NovaSessao();
            // Read in a new session, both the variety and its packaging must now be inactive.
            Assert.False(F.ObterVariedadePorId(variedade.VariedadeId).Ativo);
            Assert.False(F.ObterEmbalagemPorId(embalagem.EmbalagemId).Ativo);

            // The packaging, which points to the variety, is deleted first, then the variety
            // itself.
            Assert.True(F.ExcluirEmbalagem(F.ObterEmbalagemPorId(embalagem.EmbalagemId)));
            Assert.True(F.ExcluirVariedade(F.ObterVariedadePorId(variedade.VariedadeId)));
            Assert.Null(F.ObterVariedadePorId(variedade.VariedadeId));
        }

        [Fact]
        public void EmbalagemSalvaGuardaDadosPridatroAlteraEExclui()
        {
            var variedade = NovaVariedade("VE");
            var embalagem = NovaEmbalagem("Emb", variedade);
            Assert.NotNull(embalagem);

            NovaSessao();
            // Read as the window's list row in a new session, so TipoEmbalagem and Variedade come
            // from the database; the type name is compared upper-cased like the helper's lookup.
            var selecionada = F.ObterTodasEmbalagens().Single(x => x.EmbalagemId == embalagem.EmbalagemId);
            Assert.Equal("CAIXA", selecionada.TipoEmbalagem.Nome.ToUpper());
            Assert.Equal(variedade.VariedadeId, selecionada.Variedade.VariedadeId);

            // EmbalagemPridatro saves the selected packaging with its three fields
            selecionada.EmbalagemPridatro = true;
            selecionada.DescricaoPridatro = "Uva Pridatro";
            selecionada.EanPridatro = "7890000000001";
            // AtualizarEmbalagem returns the saved packaging, which replaces selecionada so the
            // next object copies its fields from it.
            selecionada = F.AtualizarEmbalagem(selecionada);
            Assert.NotNull(selecionada);

            // the packaging window then saves its own object, copying those fields from the selection
            var alterada = new Embalagem
            {
                EmbalagemId = selecionada.EmbalagemId, Cores = selecionada.Cores, Sacolas = selecionada.Sacolas,
                Caixas = selecionada.Caixas, Calibres = selecionada.Calibres, EmbalagemPridatro = selecionada.EmbalagemPridatro,
                EanPridatro = selecionada.EanPridatro, DescricaoPridatro = selecionada.DescricaoPridatro,
                Nome = "Emb 2" + U, Peso = 5, Ean = "123", Variedade = variedade, TipoEmbalagem = selecionada.TipoEmbalagem,
                Ativo = true, Usa = true, Europa = false
            };
            // The new object has the Pridatro values only because they were copied from
            // selecionada; name, weight, EAN and flags change.
            Assert.NotNull(F.AtualizarEmbalagem(alterada));
            NovaSessao();
            var lida = F.ObterEmbalagemPorId(embalagem.EmbalagemId);
            // Compared element by element, this one check covers the fields the window changed and
            // shows the Pridatro values copied from the selection were stored again, not lost.
            Assert.Equal(new object[] { "Emb 2" + U, 5, "123", true, true, "Uva Pridatro", "7890000000001" },
                new object[] { lida.Nome, lida.Peso, lida.Ean, lida.Usa, lida.EmbalagemPridatro, lida.DescricaoPridatro, lida.EanPridatro });

            // The packaging read back is the one deleted; the lookup of its id then gives null.
            Assert.True(F.ExcluirEmbalagem(lida));
            Assert.Null(F.ObterEmbalagemPorId(embalagem.EmbalagemId));
        }

        [Fact]
        public void CombinacoesGravamELiberamOsVinculosDaEmbalagem()
        {
            // Inserts a packaging, box, calibre, colour and bag, keeping only their ids; the
            // objects are read again below in a new session.
            var embalagemId = NovaEmbalagem("Emb Comb", NovaVariedade("VC")).EmbalagemId;
            var caixaId = F.InserirCaixa(new Caixa { Nome = "Cx Comb" + U, Sigla = "CX", Ativo = true }).CaixaId;
            var calibreId = F.InserirCalibre(new Calibre { Nome = "Cal Comb" + U, Sigla = "7", Ativo = true }).CalibreId;
            var corId = F.InserirCor(new Cor { Nome = "Cor Comb" + U, Sigla = "RX", Ativo = true }).CorId;
            var sacolaId = F.InserirSacola(new Sacola { Nome = "Sac Comb" + U, Sigla = "SB", Ativo = true }).SacolaId;

            NovaSessao();
            // Each entity comes from its full list, as the combinations window loads them, so all
            // five are held by the same new session.
            var embalagem = F.ObterTodasEmbalagens().Single(x => x.EmbalagemId == embalagemId);
            var caixa = F.ObterTodasCaixas().Single(x => x.CaixaId == caixaId);
            var calibre = F.ObterTodosCalibres().Single(x => x.CalibreId == calibreId);
            var cor = F.ObterTodasCores().Single(x => x.CorId == corId);
            var sacola = F.ObterTodasSacolas().Single(x => x.SacolaId == sacolaId);
            // the window lists each kind not yet linked to the chosen packaging
            Assert.DoesNotContain(embalagem, caixa.Embalagens);
            Assert.DoesNotContain(embalagem, calibre.Embalagens);
            Assert.DoesNotContain(embalagem, cor.Embalagens);
            Assert.DoesNotContain(embalagem, sacola.Embalagens);

            // Each link is added on both sides so the objects in memory agree, but only the
            // packaging is saved, once per kind.
            caixa.Embalagens.Add(embalagem);
            embalagem.Caixas.Add(caixa);
            Assert.NotNull(F.AtualizarEmbalagem(embalagem));
            calibre.Embalagens.Add(embalagem);
            embalagem.Calibres.Add(calibre);
            Assert.NotNull(F.AtualizarEmbalagem(embalagem));
            cor.Embalagens.Add(embalagem);
            embalagem.Cores.Add(cor);
            Assert.NotNull(F.AtualizarEmbalagem(embalagem));
            sacola.Embalagens.Add(embalagem);
            embalagem.Sacolas.Add(sacola);
            Assert.NotNull(F.AtualizarEmbalagem(embalagem));

            NovaSessao();
            var lida = F.ObterEmbalagemPorId(embalagemId);
            // Single checks both the linked id and that the packaging has exactly one link of each
            // kind.
            Assert.Equal(caixaId, lida.Caixas.Single().CaixaId);
            Assert.Equal(calibreId, lida.Calibres.Single().CalibreId);
            Assert.Equal(corId, lida.Cores.Single().CorId);
            Assert.Equal(sacolaId, lida.Sacolas.Single().SacolaId);
            // The box read by id lists the packaging, so a link saved from the packaging side is
            // the same one the box sees.
            Assert.Equal(embalagemId, F.ObterCaixaPorId(caixaId).Embalagens.Single().EmbalagemId);

            // Removing only the box link, from both sides, and saving the packaging deletes that
            // link and leaves the calibre link in place.
            caixa.Embalagens.Remove(embalagem);
            embalagem.Caixas.Remove(caixa);
            Assert.NotNull(F.AtualizarEmbalagem(embalagem));
            NovaSessao();
            Assert.Empty(F.ObterEmbalagemPorId(embalagemId).Caixas);
            Assert.Single(F.ObterEmbalagemPorId(embalagemId).Calibres);
            // The box side is empty too after a fresh read.
            Assert.Empty(F.ObterCaixaPorId(caixaId).Embalagens);

            // a packaging made in memory takes its links before its first save
            var nova = new Embalagem { Nome = "Emb Nova" + U, Peso = 4, Variedade = embalagem.Variedade, TipoEmbalagem = embalagem.TipoEmbalagem, Ativo = true };
            // Only the new packaging's collections get the links, not the calibre, colour and bag;
            // the insert still stores them, as the single ids read back show.
            nova.Calibres.Add(calibre);
            nova.Cores.Add(cor);
            nova.Sacolas.Add(sacola);
            Assert.NotNull(F.InserirEmbalagem(nova));
            NovaSessao();
            var novaLida = F.ObterEmbalagemPorId(nova.EmbalagemId);
            Assert.Equal(new[] { calibreId, corId, sacolaId },
                new[] { novaLida.Calibres.Single().CalibreId, novaLida.Cores.Single().CorId, novaLida.Sacolas.Single().SacolaId });
        }

        [Fact]
        public void ExportadorSalvaAlteraMantendoProdutoresEExcluiEmCascata()
        {
            var exportador = new Exportador { Codigo = 7, Nome = "Exp" + U, Sigla = "EX", Ativo = true };
            Assert.NotNull(F.InserirExportador(exportador));
            // A producer of this exporter, so the exporter has a child for the update to keep and
            // the delete to remove.
            var produtor = F.InserirProdutor(new Produtor { Codigo = 70, Nome = "Prod Exp" + U, Exportador = exportador, Ativo = true });
            Assert.NotNull(produtor);

            NovaSessao();
            var selecionado = F.ObterTodosExportadores().Single(x => x.ExportadorId == exportador.ExportadorId);
            // A new object like the window builds, carrying the read row's Produtores; the check
            // below requires the producer to still belong to the exporter after the update.
            var alterado = new Exportador { ExportadorId = selecionado.ExportadorId, Produtores = selecionado.Produtores, Codigo = 8, Nome = "Exp 2" + U, Sigla = "E2", Ativo = true };
            Assert.NotNull(F.AtualizarExportador(alterado));
            NovaSessao();
            selecionado = F.ObterExportadorPorId(exportador.ExportadorId);
            Assert.Equal("Exp 2" + U, selecionado.Nome);
            Assert.Equal(produtor.ProdutorId, selecionado.Produtores.Single().ProdutorId);

            // Deleting the exporter removes its producer as well: after a new session, both ids
            // give null.
            Assert.True(F.ExcluirExportador(selecionado));
            NovaSessao();
            Assert.Null(F.ObterExportadorPorId(exportador.ExportadorId));
            Assert.Null(F.ObterProdutorPorId(produtor.ProdutorId));
        }

        [Fact]
        public void ImportadorSalvaAlteraEExclui()
        {
            var importador = new Importador { Codigo = 3, Nome = "Imp" + U, Sigla = "IM", Ativo = true, GgnCaixa = true };
            Assert.NotNull(F.InserirImportador(importador));
            // The object just inserted is changed and saved again in the same session with no read
            // in between; the new session below then shows both flags stored.
            importador.EtiquetaOharu = true;
            importador.GgnCaixa = false;
            Assert.NotNull(F.AtualizarImportador(importador));
            NovaSessao();
            var lido = F.ObterTodosImportadores().Single(x => x.ImportadorId == importador.ImportadorId);
            Assert.True(lido.EtiquetaOharu);
            Assert.False(lido.GgnCaixa);
            Assert.True(F.ExcluirImportador(lido));
            Assert.Null(F.ObterImportadorPorId(importador.ImportadorId));
        }

        [Fact]
        public void ProdutorSalvaAreasEGgnsPeloProdutorAlteraEExclui()
        {
            var variedade = NovaVariedade("VP");
            var exportador = F.InserirExportador(new Exportador { Codigo = 9, Nome = "Exp Prod" + U, Sigla = "EP", Ativo = true });
            var produtor = new Produtor { Codigo = 90, Nome = "Prod" + U, NomeFazenda = "Faz", Exportador = exportador, Ativo = true };
            // Area and GGN point back to the producer and sit in its collections before the first
            // save; InserirProdutor stores them with it, as the read-back shows.
            produtor.Areas.Add(new Area { Produtor = produtor, Nome = "Talhao 1", Variedade = variedade, AdabAdagro = "AD1" });
            produtor.Ggns.Add(new Ggn { Produtor = produtor, Descricao = "GGN 1", Numero = "4049929000001" });
            Assert.NotNull(F.InserirProdutor(produtor));

            NovaSessao();
            var selecionado = F.ObterTodosProdutores().Single(x => x.ProdutorId == produtor.ProdutorId);
            Assert.Equal(exportador.ExportadorId, selecionado.Exportador.ExportadorId);
            var area = selecionado.Areas.Single();
            Assert.Equal(new object[] { "Talhao 1", "AD1", variedade.VariedadeId }, new object[] { area.Nome, area.AdabAdagro, area.Variedade.VariedadeId });
            Assert.Equal("4049929000001", selecionado.Ggns.Single().Numero);

            // The new GGN points at the producer read in this session, while the update is sent as
            // a fresh object with the same ProdutorId and these collections; the area is renamed
            // in place.
            selecionado.Ggns.Add(new Ggn { Produtor = selecionado, Descricao = "GGN 2", Numero = "4049929000002" });
            area.Nome = "Talhao 1B";
            var alterado = new Produtor
            {
                ProdutorId = selecionado.ProdutorId, Areas = selecionado.Areas, Ggns = selecionado.Ggns,
                Codigo = 91, Exportador = selecionado.Exportador, Nome = "Prod 2" + U, NomeFazenda = "Faz 2", Ativo = true
            };
            Assert.NotNull(F.AtualizarProdutor(alterado));
            NovaSessao();
            selecionado = F.ObterProdutorPorId(produtor.ProdutorId);
            Assert.Equal("Prod 2" + U, selecionado.Nome);
            Assert.Equal("Talhao 1B", selecionado.Areas.Single().Nome);
            // Two GGNs: the one stored at insert and the one added above; the single area carries
            // the new name.
            Assert.Equal(2, selecionado.Ggns.Count);

            // The ids are kept before the delete so the lookups after it can check that areas and
            // GGNs were removed with the producer.
            var areaId = area.AreaId;
            var ggnId = selecionado.Ggns.First().GgnId;
            Assert.True(F.ExcluirProdutor(selecionado));
            NovaSessao();
            Assert.Null(F.ObterProdutorPorId(produtor.ProdutorId));
            Assert.Null(F.ObterAreaPorId(areaId));
            Assert.Null(F.ObterGgnPorId(ggnId));
        }

        [Fact]
        public void ProdutoSalvaAlteraEExclui()
        {
            // The caller chooses ProdutoId, here 810001, and variety, calibre, box, colour and bag
            // are plain strings, not links to the other registers.
            var produto = new Produto { ProdutoId = 810001, Nome = "Prod A", Peso = 4, Variedade = "TH", Calibre = "8", Caixa = "CX", Cor = "VD", Sacola = "SC" };
            Assert.NotNull(F.InserirProduto(produto));
            produto.Nome = "Prod B";
            // Updated on the same object in the same session; the list read after a new session
            // shows Prod B.
            Assert.NotNull(F.AtualizarProduto(produto));
            NovaSessao();
            var selecionado = F.ObterTodosProdutos().Single(x => x.ProdutoId == 810001);
            Assert.Equal("Prod B", selecionado.Nome);
            Assert.True(F.ExcluirProduto(selecionado));
            Assert.Null(F.ObterProdutoPorId(810001));
        }

        [Fact]
        public void FiltroDeProdutoDasEtiquetasDeCaixa()
        {
            // Three products share weight 8201, variety RG and colour VD: P1 has calibre 8, P2
            // calibre 9, and P3 calibre 9 with an empty box and bag SB.
            F.InserirProduto(new Produto { ProdutoId = 820001, Nome = "P1", Peso = 8201, Variedade = "RG", Calibre = "8", Caixa = "CX", Cor = "VD", Sacola = "SC" });
            F.InserirProduto(new Produto { ProdutoId = 820002, Nome = "P2", Peso = 8201, Variedade = "RG", Calibre = "9", Caixa = "CX", Cor = "VD", Sacola = "SC" });
            F.InserirProduto(new Produto { ProdutoId = 820003, Nome = "P3", Peso = 8201, Variedade = "RG", Calibre = "9", Caixa = "", Cor = "VD", Sacola = "SB" });

            // peso, variedade, cor, calibre, caixa, sacola: the order the Europa and USA labels pass
            Assert.Equal(820002, F.ObterProdutoPorFiltro(8201, "RG", "VD", "9", "CX", "SC").ProdutoId);
            Assert.Equal(820001, F.ObterProdutoPorFiltro(8201, "RG", "VD", "8", "CX", "SC").ProdutoId);
            // With box and bag empty, P2 and P3 both match weight, variety, colour and calibre;
            // the expected P3 is the one whose box is empty, and its bag SB does not exclude it
            // against the empty value.
            Assert.Equal(820003, F.ObterProdutoPorFiltro(8201, "RG", "VD", "9", "", "").ProdutoId);
            // A colour no product has, or a weight of 8202, gives null rather than an error.
            Assert.Null(F.ObterProdutoPorFiltro(8201, "RG", "AM", "9", "CX", "SC"));
            Assert.Null(F.ObterProdutoPorFiltro(8202, "RG", "VD", "9", "CX", "SC"));
        }

        [Fact]
        public void UsuarioGuardaSoOHashDaSenhaAlteraEExclui()
        {
            var login = "usr" + U;
            // The plain password goes into Senha; the checks below read back what InserirUsuario
            // stored there.
            var usuario = new Usuario { Login = login, Nome = "Usuario", Senha = "abc123", DataCadastro = DateTime.Today, Ativo = true };
            Assert.NotNull(F.InserirUsuario(usuario));
            // A second user with the same password, so the two stored values can be compared.
            var outro = new Usuario { Login = "ou" + login, Nome = "Outro", Senha = "abc123", DataCadastro = DateTime.Today, Ativo = true };
            Assert.NotNull(F.InserirUsuario(outro));

            NovaSessao();
            var gravado = F.ObterUsuarioPorId(usuario.UsuarioId).Senha;
            Assert.DoesNotContain("abc123", gravado);
            // Equal passwords store different values, so the stored text does not follow from the
            // password alone; Confere still matches abc123 against it.
            Assert.NotEqual(gravado, F.ObterUsuarioPorId(outro.UsuarioId).Senha);
            Assert.True(new Criptografia().Confere("abc123", gravado));
            NovaSessao();
            var selecionado = F.ObterTodosUsuarios().Single(x => x.Login == login);
            // The list gives the same stored value as the lookup by id.
            Assert.Equal(gravado, selecionado.Senha);

            // the window sends an empty password when the user leaves it untyped on Alterar
            var alterado = new Usuario { UsuarioId = selecionado.UsuarioId, Login = login, Nome = "Usuario 2", Senha = "", Ativo = true, MudaProdutor = true };
            // An empty Senha on update leaves the old password in force: abc123 still validates.
            Assert.NotNull(F.AtualizarUsuario(alterado));
            Assert.True(AuthManager.Validates(login, "abc123"));
            // A non-empty Senha replaces it: the new one validates and the old one no longer does.
            alterado.Senha = "xyz789";
            Assert.NotNull(F.AtualizarUsuario(alterado));
            Assert.True(AuthManager.Validates(login, "xyz789"));
            Assert.False(AuthManager.Validates(login, "abc123"));

            // Deleted through the lookup by login, which then gives null.
            Assert.True(F.ExcluirUsuario(F.ObterUsuarioPorLogin(login)));
            Assert.Null(F.ObterUsuarioPorLogin(login));
        }

        [Fact]
        public void ObterTodosUsuariosNaoEstragaASenhaQueASessaoGuarda()
        {
            var login = "ses" + U;
            // The user gets a producer with an exporter, so the login path can follow Produtor to
            // Exportador.
            var exportador = F.InserirExportador(new Exportador { Codigo = 5, Nome = "Exp Usu" + U, Sigla = "EU", Ativo = true });
            var produtor = F.InserirProdutor(new Produtor { Codigo = 50, Nome = "Prod Usu" + U, Exportador = exportador, Ativo = true });
            F.InserirUsuario(new Usuario { Login = login, Nome = "Sessao", Senha = "s3cr3t", DataCadastro = DateTime.Today, Ativo = true, Produtor = produtor });

            // Login: Validates, then ObterTodosUsuarios and the user's grower and exporter;
            // Config and the user register list the users again in the same session
            Assert.True(AuthManager.Validates(login, "s3cr3t"));
            var usuario = F.ObterTodosUsuarios().Single(x => x.Login == login);
            Assert.Equal(exportador.ExportadorId, usuario.Produtor.Exportador.ExportadorId);
            // Listing again in the same session gives the same Senha and the login still
            // validates, so listing users does not change the password the session holds.
            Assert.Equal(usuario.Senha, F.ObterTodosUsuarios().Single(x => x.Login == login).Senha);
            Assert.True(AuthManager.Validates(login, "s3cr3t"));
            // FecharSessao writes back what the session holds; validating afterwards checks that
            // the value written is still the right hash.
            GerenciadorBD.Instance.FecharSessao();
            Assert.True(AuthManager.Validates(login, "s3cr3t"));
        }

        [Fact]
        public void FecharSessaoCujoFlushFalhaNaoAGuarda()
        {
            var cor = F.InserirCor(new Cor { Nome = "Cor Flush" + U, Sigla = "FL", Ativo = true });
            NovaSessao();
            // A reference to the session now open, to compare with after it is closed.
            var sessao = GerenciadorBD.Instance.SessaoAtual();
            // ObterPorId loads the colour into this session, so setting Nome to null leaves a
            // change that the flush on closing must write.
            Crud<Cor>.ObterPorId(cor.CorId).Nome = null; // Nome is NOT NULL

            // Closing fails because the flush fails, yet the session ends closed and SessaoAtual
            // hands out another one.
            Assert.ThrowsAny<Exception>(() => GerenciadorBD.Instance.FecharSessao());
            Assert.False(sessao.IsOpen);
            Assert.NotSame(sessao, GerenciadorBD.Instance.SessaoAtual());
            // Read through the new session, the colour keeps its name: nothing of the failed flush
            // reached the database.
            Assert.Equal("Cor Flush" + U, F.ObterCorPorId(cor.CorId).Nome);
        }
    }
}
