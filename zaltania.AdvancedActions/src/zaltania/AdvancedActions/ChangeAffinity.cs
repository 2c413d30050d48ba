/*
 * Serializable action that passes an affinity to BaseSettings.ChangeAffinity, using either its
 * stored value or the default from a new Settings instance, and records the outcome in Success.
 */
using System;
using Wellenor.Common;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ChangeAffinity : BaseAction
    {
        private int _affinity = 0;
        public string Affinity {
            get { return _affinity.ToString(); }
            // Convert.ToInt32 throws on non-numeric text, so bad input fails here rather than in
            // Process, while a null string sets 0.
            set { _affinity = Convert.ToInt32(value); }
        }

        private bool _changeToDefault = false;
        public bool ChangeToDefault {
            get { return _changeToDefault; }
            set { _changeToDefault = value; }
        }

        protected override string GetDescription() {
            return "Change Affinity";
        }
        public override void Process() {
            // Any exception is logged by message only and becomes Success = false instead of
            // propagating.
            try {
                int affinity = _affinity;
                if (ChangeToDefault) {
                    Settings settings = new Settings();
                    affinity = settings.DefaultAffinity;
                }
                Wellenor.Common.BaseSettings.ChangeAffinity(affinity);
                lows.Info("Change Affinity to {0}", affinity);
                this.Success = true;
            } catch (Exception ex) { lows.Info("Error: {0}", ex.Message); this.Success = false; }
        }
    }
}
