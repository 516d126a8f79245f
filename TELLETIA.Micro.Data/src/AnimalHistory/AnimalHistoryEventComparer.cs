/*
 * Orders IAnimalHistoryEvent objects by EventTimeStamp, earlier first, through the non-generic
 * IComparer used by older collection sorts.
 */
using System.Collections;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    public class AnimalHistoryEventComparer : IComparer
    {
        public int Compare(object a, object b)
        {
            IAnimalHistoryEvent x = a as IAnimalHistoryEvent;
            IAnimalHistoryEvent y = b as IAnimalHistoryEvent;
            return System.DateTime.Compare(x.EventTimeStamp, y.EventTimeStamp);
        }
    }
}
