/*
 * Signature of AsyncProcess.ProcessComplete handlers, which receive how the program ended and any
 * error.
 */
namespace Wellenor.Common
{
	public delegate void AProcessCompletedEventHandler(object sender, AProcessCompletedEventArgs e);
}
