/*
 * Holds one status report for a device: whether it is present, whether it reported an error with a
 * code, and its firmware major and minor version. It renders that report either as a
 * comma-separated record or as a readable line.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    public class MicroMarque3sIDSSubroutine
    {
        public bool Present { get; set; }
        public bool Error { get; set; }
        public int ErrorCode { get; set; }
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public String SerializedValue
        {
            get
            {
                // Booleans format as True or False, so a present, error-free device at version 3.5
                // yields "True,False,3,5,0".
                return String.Format("{0},{1},{2},{3},{4}", this.Present, this.Error, this.MajorVersion, this.MinorVersion, this.ErrorCode);
            }
        }

        public String Description { get; set; }

        public MicroMarque3sIDSSubroutine(bool present, bool error, int major, int minor, int errorCode)
        {
            this.Present = present;
            this.Error = error;
            this.MajorVersion = major;
            this.MinorVersion = minor;
            this.ErrorCode = errorCode;
        }

        public override string ToString()
        {
            // Error takes precedence over the version, so a device that is present and in error
            // never shows its firmware version.
            if (this.Present && this.Error)
            {
                return String.Format("Device Present: True, Error Code: {0}", this.ErrorCode);
            }
            else if (this.Present)
            {
                // The minor version is padded to two digits, so major 3 with minor 5 reads "3.05".
                return String.Format("Device Present: True, Firmware Version: {0}.{1}", this.MajorVersion, this.MinorVersion.ToString("00"));
            }
            else
            {
                return "Device Present: False";
            }
        }
    }
}
