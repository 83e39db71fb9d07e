/*
 * Marks a request class with the route that HTTPHandler resolves against its server's base URL.
 */
using System;

namespace EvtaRio.Library.DataTransmission
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string pTemplate)
        {
            this.Template = pTemplate;
        }

        public string Template { get; private set; }
    }
}
