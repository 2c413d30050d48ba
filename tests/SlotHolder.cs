using System;
using Wellenor.Common;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// The tests' second process: "hold" takes a DVRMStoMpegSemaphore slot, says "held" and keeps
    /// the slot until its standard input closes.
    /// </summary>
    public static class SlotHolder
    {
        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "hold")
            {
                using (DVRMStoMpegSemaphore semaphore = new DVRMStoMpegSemaphore(1))
                {
                    semaphore.WaitOne();
                    Console.WriteLine("held");
                    Console.In.ReadToEnd();
                    semaphore.Release();
                }
            }
            return 0;
        }
    }
}
