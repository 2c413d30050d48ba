namespace Wellenor.Common
{
	public delegate void ConversionCompletedEventHandler(object sender, ConversionCompletedEventArgs e);
}
