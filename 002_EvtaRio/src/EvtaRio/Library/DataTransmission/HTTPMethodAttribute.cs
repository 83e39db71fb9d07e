/*
 * Marks a request class with the HTTP method that HTTPHandler uses to send it.
 */
using System;

namespace EvtaRio.Library.DataTransmission
{
    [AttributeUsage(AttributeTargets.Class)]
    public class HTTPMethodAttribute : Attribute
    {
        public HTTPMethodAttribute(HTTPMethodType pMethod)
        {
            this.Method = pMethod;
        }

        public HTTPMethodType Method { get; private set; }
    }
}
