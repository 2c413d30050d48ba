using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Base of the actions' DirectShow converters; BaseConvertor.ConvertFile runs one.
    /// </summary>
    public abstract class pConverter : FileConverter
    {
        protected pConverter()
        {
        }

        protected pConverter(string inputFile, string outputFile)
            : base(inputFile, outputFile)
        {
        }
    }
}
