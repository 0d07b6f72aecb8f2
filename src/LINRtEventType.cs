/*
 * The members have no explicit values, so Wakeup is 0 and Sleep is 1.
 */
namespace Vector.CANalyzer.LIN
{
    public enum LINRtEventType
    {
        Wakeup,
        Sleep
    }
}
