using System;
using Wellenor.Common;
using Wellenor.Plugins;
using System.Xml;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ConvertWithExplicitGraph : ConvertWithGraph
    {
        private string _connectionsXml = string.Empty;
        #region BaseAction Members

        protected override string GetDescription()
        {
            return "Convert DVR-MS with an explicit graph";
        }

        public string ConnectionsXml
        {
            get { return _connectionsXml; }
            set
            {
                // Parsing here makes an invalid XML string throw when it is assigned, and the value
                // is stored only after the parse, so a rejected string leaves the old one.
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(value);
                _connectionsXml = value;
            }
        }

        protected override void ConfigGraphConvertor(GraphConvertor gc)
        {
            // Keeps any configuration done by the base hook before the connections are added.
            base.ConfigGraphConvertor(gc);

            // The XML is parsed again for each run so the convertor receives a document built from
            // the current string.
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(ConnectionsXml);
            gc.ConnectXml = xd;
        }
        #endregion
    }

}
