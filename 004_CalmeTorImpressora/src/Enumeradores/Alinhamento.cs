/*
 * Alignment choices, numbered 0 to 5 in declaration order.
 */
namespace CalmeTor.Impressora.Enumeradores
{
    public enum Alinhamento
    {
        Baixo,
        Cima,
        Direita,
        Esquerda,
        CentroV,
        CentroH
    }
}
