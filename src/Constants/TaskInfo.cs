/*
 * Task kinds, with None at 0 and five actual task types numbered 1 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constants
{
    public static class TaskInfo
    {
        public enum TaskType
        {
            None,
            MoneyGathering,
            TapCount,
            PickUpgrade,
            BoxOpened,
            InvestmentQuantity
        }
    }
}
