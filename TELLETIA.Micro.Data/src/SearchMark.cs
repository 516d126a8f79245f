using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Contains all data needed to show search highligting on user controls
    /// </summary>
    [Serializable]
    public class SearchMark : ISerializable
    {
        private bool iMark;

        /// <summary>
        /// Gets/Sets a boolean indicating if this must be marked or not
        /// </summary>
        public bool Mark
        {
            get
            {
                return iMark;
            }
            set
            {
                iMark = value;
            }
        }

        /// <summary>
        /// Default colours follow the system window scheme, so an unmarked control looks standard.
        /// </summary>
        private Color iBackgroundColor = SystemColors.Window; 

        /// <summary>
        /// Gets/Sets the background color for this mark
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return iBackgroundColor;
            }
            set
            {
                iBackgroundColor = value;
            }
        }

        private Color iForegroundColor = SystemColors.WindowText;

        /// <summary>
        /// Gets/Sets the foreground color for this mark
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return iForegroundColor;
            }
            set
            {
                iForegroundColor = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="MarkForSearch"></param>
        /// <param name="backgroundColor"></param>
        /// <param name="foregroundColor"></param>
        public SearchMark(bool MarkForSearch, Color backgroundColor, Color foregroundColor)
        {
            iMark = MarkForSearch;

            iBackgroundColor = backgroundColor;

            iForegroundColor = foregroundColor;
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public SearchMark()
        { }

        /// <summary>
        /// Gets an unmarked mark
        /// </summary>
        public static SearchMark Unmarked
        {
            get
            {
                // A fresh instance each time, so callers may change it without affecting others.
                return new SearchMark();
            }
        }

        /// <summary>
        /// Gets a marked mark
        /// </summary>
        public static SearchMark Marked
        {
            get
            {
                // Also built fresh on every call; the green background is the fixed highlight
                // colour.
                SearchMark mark = new SearchMark();
                mark.BackgroundColor = Color.Green;
                mark.ForegroundColor = SystemColors.WindowText;
                mark.Mark = true;

                return mark;
            }
        }

        /// <summary>
        /// Creates a exact copy of this mark
        /// </summary>
        /// <returns></returns>
        public SearchMark Clone()
        {
            // Color is a value type, so the copy shares no state with the original.
            SearchMark clone = new SearchMark();

            clone.Mark = iMark;
            clone.ForegroundColor = this.ForegroundColor;
            clone.BackgroundColor = this.BackgroundColor;

            return clone;
        }


        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iMark", iMark);
            info.AddValue("iForegroundColor", iForegroundColor,typeof(Color));
            info.AddValue("iBackgroundColor", iBackgroundColor,typeof(Color));
        }

        private SearchMark(SerializationInfo info, StreamingContext context)
        {
            iMark = info.GetBoolean("iMark");
            iForegroundColor = (Color)info.GetValue("iForegroundColor",typeof(Color));
            iBackgroundColor = (Color)info.GetValue("iBackgroundColor",typeof(Color));
        }

        #endregion
    }
}
