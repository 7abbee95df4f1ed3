/*
 * One sensor side value, SensorTras, numbered 1.
 */
namespace CalmeTor.Impressora.Enumeradores
{
    public enum SensorLado
    {
        SensorTras = 1
    }
}
