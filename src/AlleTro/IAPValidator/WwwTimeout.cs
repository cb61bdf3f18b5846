using UnityEngine;

namespace AlleTro.IAPValidator
{
    /// <summary>
    /// The WWWTimeout is a yield instruction which can be used to wait until a WWW 
    /// download finishes or aborts with a timeout.
    /// </summary>
    public class WWWTimeout : CustomYieldInstruction
    {
        private WWW www;
        private float timeout;

        public WWWTimeout(WWW www, float time = 0.0f)
        {
            this.www = www;
            // A zero or negative time means no deadline. Otherwise the deadline is an absolute
            // realtimeSinceStartup value, unaffected by timeScale.
            this.timeout = time > 0.0f ? Time.realtimeSinceStartup + time : Mathf.Infinity;
        }

        public override bool keepWaiting
        {
            get
            {
                // Completion is checked first, so a download finishing at the deadline counts as
                // done.
                if (www.isDone) return false;

                if (Time.realtimeSinceStartup < timeout) return true;

                return false;
            }
        }
    }
}
