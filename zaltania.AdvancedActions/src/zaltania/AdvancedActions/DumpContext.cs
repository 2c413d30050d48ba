/*
 * Writes every name and value held in Context to the log through lows.Info, one line per entry,
 * then sets Success to true. An exception during the loop is logged by its message only, and
 * Success is then not assigned.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Wellenor.Common;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class DumpContext : BaseAction
    {
        protected override string GetDescription()
        {
            return "Dump current context values";
        }
        
        public override void Process()
        {
            try
            {
                foreach (DictionaryEntry entry in Context)
                {
                    lows.Info("Name:{0} Value:{1}", entry.Key, entry.Value);
                }
                
                Success = true;
            }
            catch (Exception ex)
            {
                lows.Info(ex.Message);
            }
        }
    }
}
