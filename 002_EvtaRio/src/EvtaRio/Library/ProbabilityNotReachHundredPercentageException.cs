/*
 * Exception for probabilities not totalling one hundred percent; it only passes the standard
 * message and inner-exception arguments to Exception.
 */
using System;

namespace EvtaRio.Library
{
    public class ProbabilityNotReachHundredPercentageException : Exception
    {
        public ProbabilityNotReachHundredPercentageException() { }
        public ProbabilityNotReachHundredPercentageException(string message) : base(message) { }
        public ProbabilityNotReachHundredPercentageException(string message, Exception inner) : base(message, inner) { }
    }
}
