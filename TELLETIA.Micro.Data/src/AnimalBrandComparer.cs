/*
 * Orders brand strings by length first and then by character code, so digit-only brands without
 * leading zeros sort numerically.
 */
using System.Collections.Generic;

namespace TELLETIA.Micro.Data
{
    public class AnimalBrandComparer : IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string x, string y)
        {
            if (x.Length > y.Length)
            {
                return 1;
            }
            else if (x.Length < y.Length)
            {
                return -1;
            }
            else
            {
                // For example, "12" against "19" reaches this loop and returns -1 at the second
                // character.
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i] > y[i])
                    {
                        return 1;
                    }
                    else if (x[i] < y[i])
                    {
                        return -1;
                    }
                }
                return 0;
            }
        }

        #endregion
    }
}
