/*
 * Pairs a stored value with its display text; ToString returns Text, so list controls show that
 * text.
 */
using System;

namespace DVRMStoMPEGSettings
{
    public class EnumValue
    {
        public Object Value;
        public string Text;
        public EnumValue(Object Value, string Text)
        {
            this.Value = Value;
            this.Text = Text;
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
