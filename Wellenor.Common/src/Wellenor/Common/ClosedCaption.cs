using System;

namespace Wellenor.Common
{
    /// <summary>
    /// One closed caption line.
    /// </summary>
    [Serializable]
    public class ClosedCaption
    {
        private string _text;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
