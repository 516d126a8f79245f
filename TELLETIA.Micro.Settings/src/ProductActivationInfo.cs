using System;

namespace TELLETIA.Micro.Settings
{
    /// <summary>
    /// The contents of the activation file: the activation key and the date it was written.
    /// </summary>
    public struct ProductActivationInfo
    {
        public bool Valid;
        public string Key;
        public DateTime TimeStamp;
    }
}
