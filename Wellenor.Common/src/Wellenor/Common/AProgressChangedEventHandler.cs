/*
 * Signature of AsyncProcess.ProgressChanged handlers; each call carries one output or error line.
 */
namespace Wellenor.Common
{
	public delegate void AProgressChangedEventHandler(object sender, AProgressChangedEventArgs e);
}
