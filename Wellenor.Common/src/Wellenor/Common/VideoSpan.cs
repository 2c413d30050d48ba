using System;
using System.IO;

namespace Wellenor.Common
{
	[Serializable]
	public sealed class VideoSpan
	{
        private FileInfo _file;
        private double _startPosition;
        private double _stopPosition;

        public VideoSpan() { }
		public FileInfo File
        {
            get { return this._file; }
            set { this._file = value; }
        }
		public double StartPosition
        {
            get { return this._startPosition; }
            set { this._startPosition = value; }
        }
        public double StopPosition
        {
            get { return this._stopPosition; }
            set { this._stopPosition = value; }
        }

        /// <summary>
        /// Time-conversion. Provide a time in seconds, and get a time in hundred-nanoseconds.
        /// </summary>
        /// <param name="seconds">Time in seconds</param>
        /// <returns>Time in hundred nanoseconds</returns>
        public static long SecondsToHundredNanoseconds(double seconds)
        {
            // The cast truncates toward zero, so 1.5 seconds gives 15,000,000 and anything under
            // 0.0000001 seconds gives 0.
            return (long)(seconds * TimeSpan.TicksPerSecond);
        }
    }
}
