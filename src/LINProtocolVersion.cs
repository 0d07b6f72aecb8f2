/*
 * Explicit values run from 0 to 10, and LIN_2_2 is 9, so numeric order isn't version order.
 */
namespace Vector.CANalyzer.LIN
{
    public enum LINProtocolVersion
    {
        LIN_1_1 = 0,
        LIN_1_2 = 1,
        LIN_1_3 = 2,
        LIN_2_0 = 3,
        LIN_2_1 = 4,
        SAEJ2602_1 = 5,
        TOYOTA_LIN_1 = 6,
        CoolingBus_1 = 7,
        HONDA_LIN_1 = 8,
        LIN_2_2 = 9,
        ISO17987_2015 = 10,
    }
}
