using System;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// What method is used to order animals in the grazing optimiser window.
    /// </summary>
    [Serializable]
    public enum GroupSorting
    {
        /// <summary>
        /// Don't sort the animals (save the order they were input in).
        /// </summary>
        None,
        /// <summary>
        /// Sort the animals from one side of the plan to the other by each animals allocated breed HBV and leftmost on the plan has the lowest breed HBV.
        /// </summary>
        SortStraightOn,
        /// <summary>
        /// Sort each side of the plan from the inside to the outside of the plan by each animals assumed breed HBV with the highest one half inside ring from left to right and the lowest one half inside ring from left to right.
        /// </summary>
        SortFirstLeft,
        /// <summary>
        /// Sort each side of the plan from the inside to the outside of the plan by each animals assumed breed HBV with the highest one half inside ring from right to left and the lowest one half inside ring from right to left.
        /// </summary>
        SortFirstRight,
        /// <summary>
        /// Sort each side of the plan from the outside to the inside of the plan by each animals assumed breed HBV with the highest one half outside ring from left to right and the lowest one half outside ring from left to right.
        /// </summary>
        SortSecondLeft,
        /// <summary>
        /// Sort each side of the plan from the outside to the inside of the plan by each animals assumed breed HBV with the highest one half outside ring from right to left and the lowest one half outside ring from right to left.
        /// </summary>
        SortSecondRight
    }
}
