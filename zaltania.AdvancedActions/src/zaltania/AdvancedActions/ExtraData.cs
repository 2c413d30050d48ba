/*
 * Parses the XML string in XmlConfig and stores each /root/data element as a Context entry,
 * converting its value by an optional type attribute. Process is the only entry point. An empty
 * config is logged and still sets Success to true. Any parse or conversion error stops the loop,
 * logs the message and sets Success to false, while entries stored before the error stay in
 * Context.
 */
using System;
using System.Globalization;
using System.Xml;
using Wellenor.Common;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class ExtraData : BaseAction
    {
        /// <summary>
        /// Starts empty, so an action whose config was never set takes the "Nothing to do" path and
        /// still sets Success to true.
        /// </summary>
        private string _xmlConfig = string.Empty;
        
        public string XmlConfig
        {
            get { return _xmlConfig; }
            set { _xmlConfig = value; }
        }
        
        protected override string GetDescription()
        {
            return "Add extra data to context";
        }
        
        public override void Process()
        {
            try
            {
                if (!string.IsNullOrEmpty(XmlConfig))
                {
                    lows.Info("Config: {0}", XmlConfig);

                    XmlDocument document = new XmlDocument();
                    // With no resolver, any external DTD or entity the XML refers to is not
                    // resolved while loading.
                    document.XmlResolver = null;
                    document.LoadXml(XmlConfig);
                    // Only data elements directly under a root element named root match. Any other
                    // layout yields an empty list, so nothing is added and Success is still set to
                    // true.
                    XmlNodeList nodes = document.SelectNodes("/root/data");
                    
                    foreach (XmlNode node in nodes)
                    {
                        // An element missing name or value is logged and skipped, and later
                        // elements are still processed.
                        if (node.Attributes["name"] == null)
                        {
                            lows.Info("name attribute is null");
                        }
                        else if (node.Attributes["value"] == null)
                        {
                            lows.Info("value attribute is null");
                        }
                        else
                        {
                            var name = node.Attributes["name"].Value;
                            var type = string.Empty;
                            var val = node.Attributes["value"].Value;

                            if (node.Attributes["type"] != null)
                            {
                                type = node.Attributes["type"].Value;
                            }

                            // A missing or unrecognised type falls to default and stores the raw
                            // string. Example: <data name="Count" type="int" value="5"/> stores
                            // the int 5 under Count, while type="long" would store the string "5".
                            switch (type)
                            {
                                case "bool":
                                    // Boolean.Parse accepts True or False in any letter case, so a
                                    // value such as 1 or yes throws and ends processing.
                                    Context[name] = Boolean.Parse(val);
                                    break;

                                case "int":
                                    // Any parse error aborts the remaining nodes.
                                    Context[name] = Int32.Parse(val);
                                    break;

                                case "double":
                                    // A double is read as XML writes it, with a decimal point,
                                    // whatever the current culture.
                                    Context[name] = Double.Parse(val, CultureInfo.InvariantCulture);
                                    break;

                                default:
                                    Context[name] = val;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    lows.Info("Nothing to do");
                }
                
                Success = true;
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                Success = false;
            }
        }
    }
}
