/*
 * Ten quantity levels in ascending declared order, with None at 0 and oc at 9.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constants
{
    public static class MoneyInfo
    {
        public enum QuantityLevel
        {
            None,
            k,
            m,
            b,
            t,
            q,
            qu,
            sx,
            sp,
            oc
        }
    }
}
