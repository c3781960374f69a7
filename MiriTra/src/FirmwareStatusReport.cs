using System.Linq;

namespace MiriTra
{
    /// <summary>
    /// A convenient structure so that events have access to the numbers sent from the hardware while firmware updates are underway.
    /// </summary>
    public struct FirmwareStatusReport
    {
        /// <summary>
        /// Percent complete indicator left readonly for safety, but can still be updated by constructing a new structure and copying the old one.
        /// </summary>
        public readonly int PercentComplete;
        /// <summary>
        /// The percent complete indicator should always be the first thing that you check, but this one gives the real time remaining.
        /// </summary>
        public readonly int SecondsRemaining;
        /// <summary>
        /// Every firmware operation follows a discrete state sequence that this structure retains.
        /// </summary>
        public readonly FirmwareUploadStates UploadState;
        /// <summary>
        /// Invariably, the operation will have an error code.  Any error cancels the operation.
        /// </summary>
        public readonly FirmwareErrorCodes ErrorCode;

        /// <summary>
        /// Constructor to fix the data for immutability.
        /// </summary>
        /// <param name="percent">Percent complete</param>
        /// <param name="remaining">Remaining time</param>
        /// <param name="state">Current operation state</param>
        /// <param name="err">Error code</param>
        public FirmwareStatusReport(int percent, int remaining, FirmwareUploadStates state, FirmwareErrorCodes err)
        {
            // Values are stored exactly as given, with no clamping, so a percent outside 0 to 100
            // or a negative time passes through unchanged to whoever reads the report.
            PercentComplete = percent;
            // Readonly fields can only be assigned inside a constructor, so any later change means
            // building a new report from the old values.
            SecondsRemaining = remaining;
            // A default instance skips this constructor and leaves every field zero, including
            // this state.
            UploadState = state;
            ErrorCode = err;
        }
    }
}
