using System;
using System.Collections.Generic;
using CalmeTor.Crypt;
using CalmeTor.Data.Entidades;
using System.IO;
using CalmeTor.Repositories;

namespace CalmeTor.Fachada
{
    /// <summary>
    /// <para>Módulo: Gerenciador da Lógica de Negócios</para>
    /// </summary>
    public class Fachada
    {
        /// <summary>
        /// <para>Propriedade de acesso global para a instância do usuário logado</para>
        /// </summary>
        public static Usuario UsuarioLogado;

        /// <summary>
        /// <para>Método para inserir Acesso</para>
        /// </summary>
        /// <param name="acesso">Instância de entidade Acesso</param>
        /// <returns>Retorna a instância da entidade Acesso salva</returns>        
        public static Acesso InserirAcesso(Acesso acesso)
        {
            // Every write in this class has the same shape: clear the session, open a transaction,
            // make one Crud call, commit, then clear again. Any exception is swallowed and becomes
            // a null return after CancelarTransacao, so callers never learn why a write failed.
            Acesso acessoInserido;

            try
            {
                // The session call runs before the transaction opens, and again only after a
                // successful commit. The failure path skips the second call.
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                acessoInserido = Crud<Acesso>.Inserir(acesso);
                // The commit happens before the closing LimparSessao. If that later call throws,
                // the row is already saved, but the catch still runs and the method returns null.
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                // Null is the only failure signal. An exception thrown by CancelarTransacao itself
                // is not caught and reaches the caller.
                acessoInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return acessoInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Acesso</para>
        /// </summary>
        /// <param name="acesso">Instância de entidade Acesso</param>
        /// <returns>Retorna a instância da entidade Acesso atualizada</returns>
        public static Acesso AtualizarAcesso(Acesso acesso)
        {
            // Same transaction shape as InserirAcesso. Any exception from the update, the commit
            // or the session calls yields null.
            Acesso acessoAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                acessoAtualizado = Crud<Acesso>.Atualizar(acesso);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                acessoAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return acessoAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Acesso</para>
        /// </summary>
        /// <param name="acesso">Instância de entidade Acesso para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirAcesso(Acesso acesso)
        {

            // The flag starts as true and only an exception turns it false. A delete therefore
            // counts as success whenever Crud.Excluir and the commit do not throw.
            bool ExcluirAcesso = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Acesso>.Excluir(acesso);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                // Rolls back before the flag is set. If CancelarTransacao throws, the exception
                // leaves the method instead of a false result.
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirAcesso = false;
            }

            return ExcluirAcesso;
        }

        /// <summary>
        /// <para>Método para obter a instância de Acesso com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Acesso</param>
        /// <returns>Retorna instância de entidade Acesso com o respectivo valor do ID passado como parâmetro</returns>
        public static Acesso ObterAcessoPorId(int id)
        {
            // Reads run outside any transaction and without a try. Their exceptions reach the
            // caller, unlike the write methods, which return null or false.
            return Crud<Acesso>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os acessos existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de acessos existente na base de dados</returns>
        public static IList<Acesso> ObterTodosAcessos()
        {
            // No try here either, so a failure reaches the caller as an exception, not as null.
            return Crud<Acesso>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Area</para>
        /// </summary>
        /// <param name="area">Instância de entidade Area</param>
        /// <returns>Retorna a instância da entidade Area salva</returns>
        public static Area InserirArea(Area area)
        {
            // Same shape as the other inserts: null on any exception, with the transaction
            // cancelled.
            Area areaInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                // The fully qualified names refer to the same GerenciadorBD and Crud used in the
                // other methods.
                CalmeTor.Repositories.GerenciadorBD.Instance.IniciarTransacao();
                areaInserido = CalmeTor.Repositories.Crud<Area>.Inserir(area);
                CalmeTor.Repositories.GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                areaInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return areaInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Area</para>
        /// </summary>
        /// <param name="area">Instância de entidade Area</param>
        /// <returns>Retorna a instância da entidade Area atualizada</returns>
        public static Area AtualizarArea(Area area)
        {
            // Null means the update or commit threw. The caller's instance is still passed as
            // given and no new copy is produced on failure.
            Area areaAtualizada;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                areaAtualizada = Crud<Area>.Atualizar(area);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                areaAtualizada = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return areaAtualizada;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Area</para>
        /// </summary>
        /// <param name="area">Instância de entidade Area para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirArea(Area area)
        {

            // Starts as true and only an exception sets it to false. No check is made that the
            // Area exists before the delete.
            bool ExcluirArea = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Area>.Excluir(area);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                ExcluirArea = false;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return ExcluirArea;
        }

        /// <summary>
        /// <para>Método para obter a instância de Area com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Area</param>
        /// <returns>Retorna instância de entidade Area com o respectivo valor do ID passado como parâmetro</returns>
        public static Area ObterAreaPorId(int id)
        {
            // Unguarded read: exceptions from Crud reach the caller.
            return Crud<Area>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos as areas existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de areas existente na base de dados</returns>
        public static IList<Area> ObterTodasAreas()
        {
            // Unguarded read: a failure reaches the caller as an exception.
            return Crud<Area>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Caixa</para>
        /// </summary>
        /// <param name="caixa">Instância de entidade Caixa</param>
        /// <returns>Retorna a instância da entidade Caixa salva</returns>
        public static Caixa InserirCaixa(Caixa caixa)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Caixa caixaInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                caixaInserido = Crud<Caixa>.Inserir(caixa);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                caixaInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return caixaInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Caixa</para>
        /// </summary>
        /// <param name="caixa">Instância de entidade Caixa</param>
        /// <returns>Retorna a instância da entidade Caixa atualizada</returns>
        public static Caixa AtualizarCaixa(Caixa caixa)
        {
            // Update with the shared transaction shape. Null on any exception.
            Caixa caixaAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                caixaAtualizado = Crud<Caixa>.Atualizar(caixa);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                caixaAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return caixaAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Caixa</para>
        /// </summary>
        /// <param name="caixa">Instância de entidade Caixa para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirCaixa(Caixa caixa)
        {

            // True unless Crud.Excluir, the commit or a session call throws.
            bool ExcluirCaixa = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Caixa>.Excluir(caixa);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirCaixa = false;
            }

            return ExcluirCaixa;
        }

        /// <summary>
        /// <para>Método para obter a instância de Caixa com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Caixa</param>
        /// <returns>Retorna instância de entidade Caixa com o respectivo valor do ID passado como parâmetro</returns>
        public static Caixa ObterCaixaPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Caixa>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos as caixas existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de caixas existente na base de dados</returns>
        public static IList<Caixa> ObterTodasCaixas()
        {
            // Unguarded read: exceptions are not turned into an empty list.
            return Crud<Caixa>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Calibre</para>
        /// </summary>
        /// <param name="calibre">Instância de entidade Calibre</param>
        /// <returns>Retorna a instância da entidade Calibre salva</returns>
        public static Calibre InserirCalibre(Calibre calibre)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Calibre calibreInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                calibreInserido = Crud<Calibre>.Inserir(calibre);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                calibreInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return calibreInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Calibre</para>
        /// </summary>
        /// <param name="calibre">Instância de entidade Calibre</param>
        /// <returns>Retorna a instância da entidade Calibre atualizada</returns>
        public static Calibre AtualizarCalibre(Calibre calibre)
        {
            // Update with the shared transaction shape. Null on any exception.
            Calibre calibreAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                calibreAtualizado = Crud<Calibre>.Atualizar(calibre);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                calibreAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return calibreAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Calibre</para>
        /// </summary>
        /// <param name="calibre">Instância de entidade Calibre para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirCalibre(Calibre calibre)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirCalibre = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Calibre>.Excluir(calibre);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirCalibre = false;
            }

            return ExcluirCalibre;
        }

        /// <summary>
        /// <para>Método para obter a instância de Calibre com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Calibre</param>
        /// <returns>Retorna instância de entidade Calibre com o respectivo valor do ID passado como parâmetro</returns>
        public static Calibre ObterCalibrePorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Calibre>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os calibres existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de calibres existente na base de dados</returns>
        public static IList<Calibre> ObterTodosCalibres()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Calibre>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Cor</para>
        /// </summary>
        /// <param name="cor">Instância de entidade Cor</param>
        /// <returns>Retorna a instância da entidade Cor salva</returns>
        public static Cor InserirCor(Cor cor)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Cor corInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                corInserido = Crud<Cor>.Inserir(cor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                corInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return corInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Cor</para>
        /// </summary>
        /// <param name="cor">Instância de entidade Cor</param>
        /// <returns>Retorna a instância da entidade Cor atualizada</returns>
        public static Cor AtualizarCor(Cor cor)
        {
            // Update with the shared transaction shape. Null on any exception.
            Cor corAtualizada;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                corAtualizada = Crud<Cor>.Atualizar(cor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                corAtualizada = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return corAtualizada;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Cor</para>
        /// </summary>
        /// <param name="cor">Instância de entidade Cor para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirCor(Cor cor)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirCor = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Cor>.Excluir(cor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirCor = false;
            }

            return ExcluirCor;
        }

        /// <summary>
        /// <para>Método para obter a instância de Cor com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Cor</param>
        /// <returns>Retorna instância de entidade Cor com o respectivo valor do ID passado como parâmetro</returns>
        public static Cor ObterCorPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Cor>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todas as cores existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de cores existente na base de dados</returns>
        public static IList<Cor> ObterTodasCores()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Cor>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Embalagem</para>
        /// </summary>
        /// <param name="embalagem">Instância de entidade Embalagem</param>
        /// <returns>Retorna a instância da entidade Embalagem salva</returns>
        public static Embalagem InserirEmbalagem(Embalagem embalagem)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Embalagem embalagemInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                embalagemInserido = Crud<Embalagem>.Inserir(embalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                embalagemInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return embalagemInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Embalagem</para>
        /// </summary>
        /// <param name="embalagem">Instância de entidade Embalagem</param>
        /// <returns>Retorna a instância da entidade Embalagem atualizada</returns>
        public static Embalagem AtualizarEmbalagem(Embalagem embalagem)
        {
            // Update with the shared transaction shape. Null on any exception.
            Embalagem embalagemAtualizada;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                embalagemAtualizada = Crud<Embalagem>.Atualizar(embalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                embalagemAtualizada = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return embalagemAtualizada;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Embalagem</para>
        /// </summary>
        /// <param name="embalagem">Instância de entidade Embalagem para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirEmbalagem(Embalagem embalagem)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirEmbalagem = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Embalagem>.Excluir(embalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                // Here the flag is set before the rollback, so a throwing CancelarTransacao still
                // leaves the method with an exception rather than false.
                ExcluirEmbalagem = false;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return ExcluirEmbalagem;
        }

        /// <summary>
        /// <para>Método para obter a instância de Embalagem com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Embalagem</param>
        /// <returns>Retorna instância de entidade Embalagem com o respectivo valor do ID passado como parâmetro</returns>
        public static Embalagem ObterEmbalagemPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Embalagem>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os embalagems existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de embalagems existente na base de dados</returns>
        public static IList<Embalagem> ObterTodasEmbalagens()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Embalagem>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Exportador</para>
        /// </summary>
        /// <param name="exportador">Instância de entidade Exportador</param>
        /// <returns>Retorna a instância da entidade Exportador salva</returns>
        public static Exportador InserirExportador(Exportador exportador)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Exportador exportadorInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                exportadorInserido = Crud<Exportador>.Inserir(exportador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                exportadorInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return exportadorInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Exportador</para>
        /// </summary>
        /// <param name="exportador">Instância de entidade Exportador</param>
        /// <returns>Retorna a instância da entidade Exportador atualizada</returns>
        public static Exportador AtualizarExportador(Exportador exportador)
        {
            // Update with the shared transaction shape. Null on any exception.
            Exportador exportadorAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                exportadorAtualizado = Crud<Exportador>.Atualizar(exportador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                exportadorAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return exportadorAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Exportador</para>
        /// </summary>
        /// <param name="exportador">Instância de entidade Exportador para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirExportador(Exportador exportador)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirExportador = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Exportador>.Excluir(exportador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirExportador = false;
            }

            return ExcluirExportador;
        }

        /// <summary>
        /// <para>Método para obter a instância de Exportador com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Exportador</param>
        /// <returns>Retorna instância de entidade Exportador com o respectivo valor do ID passado como parâmetro</returns>
        public static Exportador ObterExportadorPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Exportador>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os exportadors existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de exportadors existente na base de dados</returns>
        public static IList<Exportador> ObterTodosExportadores()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Exportador>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir GGN</para>
        /// </summary>
        /// <param name="ggn">Instância de entidade GGN</param>
        /// <returns>Retorna a instância da entidade GGN salva</returns>
        public static Ggn InserirGgn(Ggn ggn)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Ggn ggnInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                ggnInserido = Crud<Ggn>.Inserir(ggn);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                ggnInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return ggnInserido;
        }

        /// <summary>
        /// <para>Método para atualizar GGN</para>
        /// </summary>
        /// <param name="ggn">Instância de entidade GGN</param>
        /// <returns>Retorna a instância da entidade GGN atualizada</returns>
        public static Ggn AtualizarGgn(Ggn ggn)
        {
            // Update with the shared transaction shape. Null on any exception.
            Ggn ggnAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                ggnAtualizado = Crud<Ggn>.Atualizar(ggn);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                ggnAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return ggnAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade GGN</para>
        /// </summary>
        /// <param name="ggn">Instância de entidade GGN para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirGgn(Ggn ggn)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirGGN = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Ggn>.Excluir(ggn);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirGGN = false;
            }

            return ExcluirGGN;
        }

        /// <summary>
        /// <para>Método para obter a instância de GGN com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade GGN</param>
        /// <returns>Retorna instância de entidade GGN com o respectivo valor do ID passado como parâmetro</returns>
        public static Ggn ObterGgnPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Ggn>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os GGNs existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de GGNs existente na base de dados</returns>
        public static IList<Ggn> ObterTodosGgn()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Ggn>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Importador</para>
        /// </summary>
        /// <param name="importador">Instância de entidade Importador</param>
        /// <returns>Retorna a instância da entidade Importador salva</returns>
        public static Importador InserirImportador(Importador importador)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Importador importadorInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                importadorInserido = Crud<Importador>.Inserir(importador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                importadorInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return importadorInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Importador</para>
        /// </summary>
        /// <param name="importador">Instância de entidade Importador</param>
        /// <returns>Retorna a instância da entidade Importador atualizada</returns>
        public static Importador AtualizarImportador(Importador importador)
        {
            // Update with the shared transaction shape. Null on any exception.
            Importador importadorAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                importadorAtualizado = Crud<Importador>.Atualizar(importador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                importadorAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return importadorAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Importador</para>
        /// </summary>
        /// <param name="importador">Instância de entidade Importador para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirImportador(Importador importador)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirImportador = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Importador>.Excluir(importador);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirImportador = false;
            }

            return ExcluirImportador;
        }

        /// <summary>
        /// <para>Método para obter a instância de Importador com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Importador</param>
        /// <returns>Retorna instância de entidade Importador com o respectivo valor do ID passado como parâmetro</returns>
        public static Importador ObterImportadorPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Importador>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os importadors existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de importadors existente na base de dados</returns>
        public static IList<Importador> ObterTodosImportadores()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Importador>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Lcode</para>
        /// </summary>
        /// <param name="lcode">Instância de entidade Lcode</param>
        /// <returns>Retorna a instância da entidade Lcode salva</returns>
        public static Lcode InserirLcode(Lcode lcode)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Lcode lcodeInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                lcodeInserido = Crud<Lcode>.Inserir(lcode);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                lcodeInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return lcodeInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Lcode</para>
        /// </summary>
        /// <param name="lcode">Instância de entidade Lcode</param>
        /// <returns>Retorna a instância da entidade Lcode atualizada</returns>
        public static Lcode AtualizarLcode(Lcode lcode)
        {
            // Update with the shared transaction shape. Null on any exception.
            Lcode lcodeAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                lcodeAtualizado = Crud<Lcode>.Atualizar(lcode);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                lcodeAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return lcodeAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Lcode</para>
        /// </summary>
        /// <param name="lcode">Instância de entidade Lcode para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirLcode(Lcode lcode)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirLcode = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Lcode>.Excluir(lcode);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirLcode = false;
            }

            return ExcluirLcode;
        }

        /// <summary>
        /// <para>Método para obter a instância de Lcode com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Lcode</param>
        /// <returns>Retorna instância de entidade Lcode com o respectivo valor do ID passado como parâmetro</returns>
        public static Lcode ObterLcodePorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Lcode>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os lcodes existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de lcodes existente na base de dados</returns>
        public static IList<Lcode> ObterTodosLcodes()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Lcode>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Produto</para>
        /// </summary>
        /// <param name="produto">Instância de entidade Produto</param>
        /// <returns>Retorna a instância da entidade Produto salva</returns>
        public static Produto InserirProduto(Produto produto)
        {
            // Single-product insert. ImportaProdutos repeats this same transaction shape once per
            // file line instead of calling this method.
            Produto produtoInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                produtoInserido = Crud<Produto>.Inserir(produto);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                produtoInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return produtoInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Produto</para>
        /// </summary>
        /// <param name="produto">Instância de entidade Produto</param>
        /// <returns>Retorna a instância da entidade Produto atualizada</returns>
        public static Produto AtualizarProduto(Produto produto)
        {
            // Update with the shared transaction shape. Null on any exception.
            Produto produtoAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                produtoAtualizado = Crud<Produto>.Atualizar(produto);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                produtoAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return produtoAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Produto</para>
        /// </summary>
        /// <param name="produto">Instância de entidade Produto para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirProduto(Produto produto)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirProduto = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Produto>.Excluir(produto);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirProduto = false;
            }

            return ExcluirProduto;
        }

        /// <summary>
        /// <para>Método para obter a instância de Produto com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Produto</param>
        /// <returns>Retorna instância de entidade Produto com o respectivo valor do ID passado como parâmetro</returns>
        public static Produto ObterProdutoPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Produto>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para obter a instância de Produto com base nos valores de seu filtro</para>
        /// </summary>
        /// <param name="peso">Valor do peso do produto</param>
        /// <param name="variedade">Valor do ID da Entidade variedade</param>
        /// <param name="cor">Valor do ID da Entidade cor</param>
        /// <param name="calibre">Valor do ID da Entidade calibre</param>
        /// <param name="caixa">Valor do ID da Entidade caixa</param>
        /// <param name="sacola">Valor do ID da Entidade sacola</param>
        /// <returns>Retorna instância de entidade Produto correspondente aos valores passados como parâmetro</returns>
        public static Produto ObterProdutoPorFiltro(int peso, string variedade, string cor, string calibre, string caixa, string sacola)
        {
            // Products loaded by ImportaProdutos keep their column padding in these text fields,
            // because only Nome is trimmed on import. They also store Peso already scaled by the
            // import factor: "2,50" with a factor of 1000 is stored as 2500. There is no try here,
            // so repository errors reach the caller.
            return RepositorioProduto.ObterProdutoPorPesVarCorCalCaiSac(peso, variedade, cor, calibre, caixa, sacola);

        }

        /// <summary>
        /// <para>Método para carregar todos os produtos existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de produtos existente na base de dados</returns>
        public static IList<Produto> ObterTodosProdutos()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Produto>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Produtor</para>
        /// </summary>
        /// <param name="produtor">Instância de entidade Produtor</param>
        /// <returns>Retorna a instância da entidade Produtor salva</returns>
        public static Produtor InserirProdutor(Produtor produtor)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Produtor produtorInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                produtorInserido = Crud<Produtor>.Inserir(produtor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                produtorInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return produtorInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Produtor</para>
        /// </summary>
        /// <param name="produtor">Instância de entidade Produtor</param>
        /// <returns>Retorna a instância da entidade Produtor atualizada</returns>
        public static Produtor AtualizarProdutor(Produtor produtor)
        {
            // Update with the shared transaction shape. Null on any exception.
            Produtor produtorAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                produtorAtualizado = Crud<Produtor>.Atualizar(produtor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                produtorAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return produtorAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Produtor</para>
        /// </summary>
        /// <param name="produtor">Instância de entidade Produtor para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirProdutor(Produtor produtor)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirProdutor = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Produtor>.Excluir(produtor);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirProdutor = false;
            }

            return ExcluirProdutor;
        }

        /// <summary>
        /// <para>Método para obter a instância de Produtor com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Produtor</param>
        /// <returns>Retorna instância de entidade Produtor com o respectivo valor do ID passado como parâmetro</returns>
        public static Produtor ObterProdutorPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Produtor>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os produtores existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de produtores existente na base de dados</returns>
        public static IList<Produtor> ObterTodosProdutores()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Produtor>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Sacola</para>
        /// </summary>
        /// <param name="sacola">Instância de entidade Sacola</param>
        /// <returns>Retorna a instância da entidade Sacola salva</returns>
        public static Sacola InserirSacola(Sacola sacola)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Sacola sacolaInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                sacolaInserido = Crud<Sacola>.Inserir(sacola);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                sacolaInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return sacolaInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Sacola</para>
        /// </summary>
        /// <param name="sacola">Instância de entidade Sacola</param>
        /// <returns>Retorna a instância da entidade Sacola atualizada</returns>
        public static Sacola AtualizarSacola(Sacola sacola)
        {
            // Update with the shared transaction shape. Null on any exception.
            Sacola sacolaAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                sacolaAtualizado = Crud<Sacola>.Atualizar(sacola);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                sacolaAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return sacolaAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Sacola</para>
        /// </summary>
        /// <param name="sacola">Instância de entidade Sacola para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirSacola(Sacola sacola)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirSacola = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Sacola>.Excluir(sacola);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirSacola = false;
            }

            return ExcluirSacola;
        }

        /// <summary>
        /// <para>Método para obter a instância de Sacola com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Sacola</param>
        /// <returns>Retorna instância de entidade Sacola com o respectivo valor do ID passado como parâmetro</returns>
        public static Sacola ObterSacolaPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Sacola>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os sacolas existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de sacolas existente na base de dados</returns>
        public static IList<Sacola> ObterTodasSacolas()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Sacola>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir TaxaFrios</para>
        /// </summary>
        /// <param name="taxaFrio">Instância de entidade TaxaFrio</param>
        /// <returns>Retorna a instância da entidade TaxaFrio salva</returns>
        public static TaxaFrio InserirTaxaFrio(TaxaFrio taxaFrio)
        {
            // Insert with the shared transaction shape. Null on any exception.
            TaxaFrio taxaFrioInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                taxaFrioInserido = Crud<TaxaFrio>.Inserir(taxaFrio);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                taxaFrioInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return taxaFrioInserido;
        }

        /// <summary>
        /// <para>Método para atualizar TaxaFrio</para>
        /// </summary>
        /// <param name="taxaFrio">Instância de entidade TaxaFrio</param>
        /// <returns>Retorna a instância da entidade TaxaFrio atualizada</returns>
        public static TaxaFrio AtualizarTaxaFrio(TaxaFrio taxaFrio)
        {
            // Update with the shared transaction shape. Null on any exception.
            TaxaFrio taxaFrioAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                taxaFrioAtualizado = Crud<TaxaFrio>.Atualizar(taxaFrio);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                taxaFrioAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return taxaFrioAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade TaxaFrio</para>
        /// </summary>
        /// <param name="taxaFrio">Instância de entidade TaxaFrio para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirTaxaFrio(TaxaFrio taxaFrio)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirTaxaFrio = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<TaxaFrio>.Excluir(taxaFrio);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirTaxaFrio = false;
            }

            return ExcluirTaxaFrio;
        }

        /// <summary>
        /// <para>Método para obter a instância de TaxaFrio com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade TaxaFrio</param>
        /// <returns>Retorna instância de entidade TaxaFrio com o respectivo valor do ID passado como parâmetro</returns>
        public static TaxaFrio ObterTaxaFrioPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<TaxaFrio>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os taxa frios existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de taxa frios existente na base de dados</returns>
        public static IList<TaxaFrio> ObterTodasTaxaFrios()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<TaxaFrio>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir TipoEmbalagem</para>
        /// </summary>
        /// <param name="tipoEmbalagem">Instância de entidade TipoEmbalagem</param>
        /// <returns>Retorna a instância da entidade TipoEmbalagem salva</returns>
        public static TipoEmbalagem InserirTipoEmbalagem(TipoEmbalagem tipoEmbalagem)
        {
            // Insert with the shared transaction shape. Null on any exception.
            TipoEmbalagem tipoEmbalagemInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                tipoEmbalagemInserido = Crud<TipoEmbalagem>.Inserir(tipoEmbalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                tipoEmbalagemInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return tipoEmbalagemInserido;
        }

        /// <summary>
        /// <para>Método para atualizar TipoEmbalagem</para>
        /// </summary>
        /// <param name="tipoEmbalagem">Instância de entidade TipoEmbalagem</param>
        /// <returns>Retorna a instância da entidade TipoEmbalagem atualizada</returns>
        public static TipoEmbalagem AtualizarTipoEmbalagem(TipoEmbalagem tipoEmbalagem)
        {
            // Update with the shared transaction shape. Null on any exception.
            TipoEmbalagem tipoEmbalagemAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                tipoEmbalagemAtualizado = Crud<TipoEmbalagem>.Atualizar(tipoEmbalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                tipoEmbalagemAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return tipoEmbalagemAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade TipoEmbalagem</para>
        /// </summary>
        /// <param name="tipoEmbalagem">Instância de entidade TipoEmbalagem para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirTipoEmbalagem(TipoEmbalagem tipoEmbalagem)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirTipoEmbalagem = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<TipoEmbalagem>.Excluir(tipoEmbalagem);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirTipoEmbalagem = false;
            }

            return ExcluirTipoEmbalagem;
        }

        /// <summary>
        /// <para>Método para obter a instância de TipoEmbalagem com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade TipoEmbalagem</param>
        /// <returns>Retorna instância de entidade TipoEmbalagem com o respectivo valor do ID passado como parâmetro</returns>
        public static TipoEmbalagem ObterTipoEmbalagemPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<TipoEmbalagem>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todos os tipo embalagens existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de tipo embalagens existente na base de dados</returns>
        public static IList<TipoEmbalagem> ObterTodosTiposEmbalagens()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<TipoEmbalagem>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Usuario</para>
        /// </summary>
        /// <param name="usuario">Instância de entidade Usuario</param>
        /// <returns>Retorna a instância da entidade Usuario salva</returns>
        public static Usuario InserirUsuario(Usuario usuario)
        {
            // Same transaction shape as the other inserts, except that the password is hashed
            // inside the transaction before the insert.
            Usuario usuarioInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                var crypt = new Criptografia();
                // The caller's instance is changed in place: from here on Senha holds the hash,
                // even if the insert then fails. Passing the same object in again would hash the
                // hash.
                usuario.Senha = crypt.GeraHash(usuario.Senha);
                usuarioInserido = Crud<Usuario>.Inserir(usuario);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                usuarioInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return usuarioInserido;
        }

        /// <summary>
        /// <para>Método para atualizar Usuario</para>
        /// </summary>
        /// <param name="usuario">Instância de entidade Usuario</param>
        /// <returns>Retorna a instância da entidade Usuario atualizada</returns>
        public static Usuario AtualizarUsuario(Usuario usuario)
        {
            Usuario usuarioAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                // Senha decides the path. Null or empty keeps the stored hash. Anything else is
                // treated as plain text and hashed, so a value that is already a hash must not be
                // sent here.
                var crypt = new Criptografia();
                // An empty password keeps the stored hash, which the register window cannot show.
                if (string.IsNullOrEmpty(usuario.Senha))
                {
                    // If no user has this id, guardado is null and the next lines throw, so the
                    // method returns null.
                    var guardado = Crud<Usuario>.ObterPorId(usuario.UsuarioId);
                    // The stored copy is detached from the current session before Atualizar. This
                    // keeps the session from holding two instances of the same user when the
                    // caller's instance is saved.
                    GerenciadorBD.Instance.SessaoAtual().Evict(guardado);
                    // The stored hash is copied as is, without going through GeraHash.
                    usuario.Senha = guardado.Senha;
                }
                else
                    usuario.Senha = crypt.GeraHash(usuario.Senha);
                // As in InserirUsuario, the caller's object keeps the new Senha value even when
                // this update fails.
                usuarioAtualizado = Crud<Usuario>.Atualizar(usuario);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                usuarioAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return usuarioAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Usuario</para>
        /// </summary>
        /// <param name="usuario">Instância de entidade Usuario para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirUsuario(Usuario usuario)
        {

            // Nothing here compares the target with UsuarioLogado, so the logged-in user can be
            // deleted through this method.
            bool ExcluirUsuario = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Usuario>.Excluir(usuario);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirUsuario = false;
            }

            return ExcluirUsuario;
        }

        /// <summary>
        /// <para>Método para obter a instância de Usuario com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade Usuario</param>
        /// <returns>Retorna instância de entidade Usuario com o respectivo valor do ID passado como parâmetro</returns>
        public static Usuario ObterUsuarioPorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Usuario>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para obter a instância de Usuario com base no valor do seu login</para>
        /// </summary>
        /// <param name="login">Valor do login do usuario</param>
        /// <returns>Retorna instância de entidade Usuario com o respectivo valor do Login passado como parâmetro</returns>
        public static Usuario ObterUsuarioPorLogin(string login)
        {
            // "Login" is matched by name against the entity's property. Renaming that property
            // breaks this lookup only at run time.
            return Crud<Usuario>.ObterPor("Login", login);
        }

        /// <summary>
        /// <para>Método para carregar todos os Usuarios existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de Usuarios existente na base de dados</returns>
        public static IList<Usuario> ObterTodosUsuarios()
        {
            // Each password stays the hash that is stored.
            return Crud<Usuario>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para inserir Variedade</para>
        /// </summary>
        /// <param name="variedade">Instância de entidade Variedade</param>
        /// <returns>Retorna a instância da entidade Variedade salva</returns>
        public static Variedade InserirVariedade(Variedade variedade)
        {
            // Insert with the shared transaction shape. Null on any exception.
            Variedade variedadeInserido;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                variedadeInserido = Crud<Variedade>.Inserir(variedade);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                variedadeInserido = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return variedadeInserido;
        }

        /// <summary>
        /// <para>Método para atualizar variedade</para>
        /// </summary>
        /// <param name="variedade">Instância de entidade variedade</param>
        /// <returns>Retorna a instância da entidade variedade atualizada</returns>
        public static Variedade AtualizarVariedade(Variedade variedade)
        {
            // Update with the shared transaction shape. Null on any exception.
            Variedade variedadeAtualizado;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                variedadeAtualizado = Crud<Variedade>.Atualizar(variedade);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                variedadeAtualizado = null;
                GerenciadorBD.Instance.CancelarTransacao();
            }

            return variedadeAtualizado;
        }

        /// <summary>
        /// <para>Método para Excluir a entidade Variedade</para>
        /// </summary>
        /// <param name="variedade">Instância de entidade Variedade para ser excluida</param>
        /// <returns>Retorna true, caso sucesso na exclusão. Retorna false, caso falha</returns>
        public static bool ExcluirVariedade(Variedade variedade)
        {

            // True unless the delete, the commit or a session call throws.
            bool ExcluirVariedade = true;

            try
            {
                GerenciadorBD.Instance.LimparSessao();
                GerenciadorBD.Instance.IniciarTransacao();
                Crud<Variedade>.Excluir(variedade);
                GerenciadorBD.Instance.ConfirmarTransacao();
                GerenciadorBD.Instance.LimparSessao();
            }
            catch (Exception)
            {
                GerenciadorBD.Instance.CancelarTransacao();
                ExcluirVariedade = false;
            }

            return ExcluirVariedade;
        }

        /// <summary>
        /// <para>Método para obter a instância de variedade com base no valor do seu ID</para>
        /// </summary>
        /// <param name="id">Valor do ID da Entidade variedade</param>
        /// <returns>Retorna instância de entidade variedade com o respectivo valor do ID passado como parâmetro</returns>
        public static Variedade ObterVariedadePorId(int id)
        {
            // Unguarded read, outside any transaction.
            return Crud<Variedade>.ObterPorId(id);
        }

        /// <summary>
        /// <para>Método para carregar todas as variedades existentes na base de dados</para>
        /// </summary>
        /// <returns>Retorna uma lista de variedades existente na base de dados</returns>
        public static IList<Variedade> ObterTodasVariedades()
        {
            // Unguarded read: exceptions reach the caller.
            return Crud<Variedade>.ObterTodos();
        }

        /// <summary>
        /// <para>Método para Importar Produtos de um arquivo CSV</para>
        /// <para>O arquivo deve conter do layout abaixo:</para>
        /// <para>'idMac(4caracteres), produto(15caracteres), embalagem(8caracteres), desembalagem(2caracteres), calibre(3caracteres), cor(4caracteres), sacola(3caracteres), caixa(9caracteres), peso(4caracteres)</para>
        /// </summary>
        /// <param name="filename">Caminho e nome do arquivo a ser importado</param>
        /// <param name="posicoes">Lista de inteiros que contém as posições dos campos no arquivo</param>
        /// <returns>Retorna TRUE caso sucesso na importação. Retorna false caso falha</returns>
        public static bool ImportaProdutos(string filename, IList<int> posicoes)
        {
            // Holds only the result for the last line read, because each line overwrites it.
            Produto produto = null;
            // Set by any line that fails to insert, so a later line's success does not hide it.
            bool falhou = false;
            System.Text.Encoding codificacao = System.Text.Encoding.Default;

            try
            {
                // The file is read with the system default code page. A byte order mark at the
                // start of the file still takes precedence.
                using (StreamReader reader = new StreamReader(filename, System.Text.Encoding.Default))
                {
                    codificacao = reader.CurrentEncoding;
                    // Reads to the end of the file. A blank or short line anywhere makes Substring
                    // throw, and that ends the whole import through the outer catch.
                    while (reader.Peek() >= 0)
                    {
                        // A fresh Produto is built per line, so no field values carry over from
                        // the previous line.
                        var novo = new Produto();
                        var linha = reader.ReadLine();
                        if (codificacao != System.Text.Encoding.UTF8)
                        {
                            byte[] inputBytes = codificacao.GetBytes(linha);
                            byte[] outputBytes = System.Text.Encoding.Convert(codificacao, System.Text.Encoding.UTF8, inputBytes);
                            linha = System.Text.Encoding.UTF8.GetString(outputBytes);
                        }

                        // posicoes holds start and end pairs, with the end excluded. With
                        // posicoes[0] = 0 and posicoes[1] = 4, characters 0 to 3 are read, so
                        // "0012" becomes 12. At least 17 entries are needed, and index 16 is the
                        // weight factor. The id is taken from the file. A non-numeric id throws
                        // outside the inner try, so it aborts the import instead of marking the
                        // line as failed.
                        novo.ProdutoId = Convert.ToInt32(linha.Substring(posicoes[0], posicoes[1] - posicoes[0]));
                        // Only Nome is trimmed. Variedade, Calibre, Caixa, Cor and Sacola keep any
                        // spaces that pad their columns.
                        novo.Nome = linha.Substring(posicoes[2], posicoes[3] - posicoes[2]).Trim();
                        // A decimal comma becomes a point and is parsed with the invariant
                        // culture. The result is multiplied by posicoes[16] and truncated toward
                        // zero. With a factor of 1000, "2,50" gives 2500, and "2,5009" also gives
                        // 2500. A value with a thousands separator, such as "1.234,5", becomes
                        // "1.234.5" and fails to parse, which aborts the import.
                        novo.Peso = (int)(Convert.ToDouble(linha.Substring(posicoes[4], posicoes[5] - posicoes[4]).Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * posicoes[16]);
                        novo.Variedade = linha.Substring(posicoes[6], posicoes[7] - posicoes[6]);
                        novo.Calibre = linha.Substring(posicoes[8], posicoes[9] - posicoes[8]);
                        novo.Caixa = linha.Substring(posicoes[10], posicoes[11] - posicoes[10]);
                        novo.Cor = linha.Substring(posicoes[12], posicoes[13] - posicoes[12]);
                        novo.Sacola = linha.Substring(posicoes[14], posicoes[15] - posicoes[14]);

                        // Only the database write is guarded per line. A failed insert is rolled
                        // back and recorded, and the loop continues with the next line. Each line
                        // commits on its own, so earlier lines stay saved whatever happens later.
                        try
                        {
                            GerenciadorBD.Instance.LimparSessao();
                            GerenciadorBD.Instance.IniciarTransacao();
                            produto = CalmeTor.Repositories.Crud<Produto>.Inserir(novo);
                            GerenciadorBD.Instance.ConfirmarTransacao();
                            GerenciadorBD.Instance.LimparSessao();
                        }
                        catch (Exception)
                        {
                            produto = null;
                            // Recorded separately from produto, because the next successful line
                            // would overwrite produto.
                            falhou = true;
                            GerenciadorBD.Instance.CancelarTransacao();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // File, parsing and index errors are rethrown unchanged. The caller gets an
                // exception rather than false, and rows already committed are not undone.
                throw;
            }

            // True only when the last line was inserted and no line failed. An empty file returns
            // false because produto is still null. Example: with three lines where the second
            // fails, the result is false even though the first and third were saved.
            return produto != null && !falhou;
        }

        /// <summary>
        /// <para>Verifica versão do BD atual com base na versão passada via parâmetro</para>
        /// </summary>
        /// <param name="versaoRequerida">Inteiro com número da versão requerida</param>
        /// <returns>Retorna TRUE caso a versão do BD atual seja igual a versão passada como parâmetro</returns>
        public static bool ChecaVersaoBd(int versaoRequerida)
        {
            // Read without a transaction or try, so a repository failure reaches the caller.
            Versao versao = RepositorioVersao.Obter();

            // Only an exact match passes. A database one version ahead of versaoRequerida returns
            // false, just like one that is behind.
            return versao.Numero.Equals(versaoRequerida);
        }
    }
}
