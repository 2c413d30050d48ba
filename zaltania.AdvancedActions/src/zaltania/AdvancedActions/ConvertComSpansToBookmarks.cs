/*
 * Rewrites the commercial spans in Context["Commercials"] in place so that each becomes a
 * zero-length point at the time it falls in the video once the earlier commercials are cut out.
 * Each span is shifted back by the total length of the spans before it. Any exception is logged
 * and leaves Success false.
 */
using System;
using Wellenor.Common;
using System.Collections;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ConvertComSpansToBookmarks : BaseAction
    {
        #region BaseAction Members

        protected override string GetDescription()
        {
            return "Convert Commercial Spans To Bookmarks (after cutting commercials)";
        }

        public override void Process()
        {
            try
            {
                ArrayList editList = (ArrayList)Context["Commercials"];
                if (editList != null)
                {
                    double accumulatedCuts = 0;
                    foreach (double[] t in editList)
                    {
                        double tstart = t[0];
                        double tend = t[1];
                        double tcut = (tend - tstart);
                        // Example: spans [10,20] and [50,60]. The first becomes [10,10] and 10
                        // seconds have been cut so far. The second becomes [40,40].
                        t[0] -= accumulatedCuts;
                        t[1] = t[0];
                        accumulatedCuts += tcut;
                    }
                }
                // A missing or null list is not an error.
                Success = true;
            }
            catch (Exception e)
            {
                lows.Info(e.Message);
                Success = false;
            }
            
        }

        #endregion
    }
}
