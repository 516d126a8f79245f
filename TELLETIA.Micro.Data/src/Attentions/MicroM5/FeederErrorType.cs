/*
 * Feeder fault codes stored as 16-bit unsigned values. NoError is zero, and the listed codes are
 * not contiguous, so casting a raw value can give a number with no name here.
 */
namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    public enum FeederErrorType : ushort
    {
        NoError = 0,
        DriverUnderVoltage = 3,
        ShortToBatAtOut1AndOut2 = 5,
        ShortToGndOut1BatAtOut2 = 6,
        ShortToBatAtOut2 = 7,
        ShortToBAtOut1GndAtOut2 = 9,
        ShortToGndAtOut1Out2 = 10,
        ShortToGndAtOut2 = 11,
        OpenLoad = 12,
        ShortToBatAtOut1 = 13,
        ShortToGndAtOut1 = 14,
        MotorContinuouslyRunning = 128,
        MotorFailedToMoveOffParkingRing = 129,
        MotorFailedToReturnToParkingRing = 130,
        DriverOverTemp = 131,
        DriverCommsError = 132
    }
}
