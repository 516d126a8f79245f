using System;

namespace TELLETIA.Micro.Settings
{
    /// <summary>
    /// The optional parts of the product, one bit each, as the inverted second group of the
    /// product key holds them.
    /// </summary>
    [Flags]
    public enum LicencedComponent
    {
        None = 0
    }
}
