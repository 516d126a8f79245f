/*
 * Holds one feeder calibration value keyed by stall and side, plus a checked flag. Sorting orders
 * by side first and then by stall. Equality and hashing use only side and stall, so Value and
 * Checked never affect comparison or lookup.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    public class MicroMarque3sFeederCalibration : IComparable, IComparable<MicroMarque3sFeederCalibration>, 
        IEquatable<MicroMarque3sFeederCalibration>
    {
        #region fields & properties
        public int Stall { get; set; }
        public MicroMarque3sSide Side { get; set; }
        public int Value { get; set; }
        public bool Checked { get; set; }
        #endregion

        #region constructors
        public MicroMarque3sFeederCalibration(int stall, MicroMarque3sSide side, int value)
        {
            Stall = stall;
            Side = side;
            Value = value;
            // Every new calibration starts unchecked.
            Checked = false;
        }
        #endregion

        public int CompareTo(object obj)
        {
            if (obj is MicroMarque3sFeederCalibration)
                return CompareTo((MicroMarque3sFeederCalibration)obj);

            // This instance sorts before any object of another type, null included.
            return -1;
        }

        public int CompareTo(MicroMarque3sFeederCalibration other)
        {
            // Side decides first, and stall numbers only order entries within one side, e.g. stall
            // 3 sorts before stall 5 on the same side.
            if (Side == other.Side)
            {
                return Stall.CompareTo(other.Stall);
            }
            else
            {
                return Side.CompareTo(other.Side);
            }
        }

        public bool Equals(MicroMarque3sFeederCalibration other)
        {
            return Side == other.Side && Stall == other.Stall;
        }

        public override bool Equals(object obj)
        {
            return obj is MicroMarque3sFeederCalibration && Equals((MicroMarque3sFeederCalibration)obj);
        }

        public override int GetHashCode()
        {
            // Combines only the two fields Equals compares, so equal calibrations always get equal
            // hash codes.
            return Side.GetHashCode() ^ Stall.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Stall: {0} {1} Calibration: {2} Checked: {3}", Stall, Side, Value, Checked);
        }
    }
}
