/*
 * Reads a class-level attribute, including inherited ones, from an object or a type; HTTPHandler
 * uses it to read a request's server, HTTP method and route.
 */
using System;
using System.Reflection;

namespace EvtaRio.Library.DataTransmission
{
    public class CustomAttributeHelper
    {
        public static TAttribute GetAttribute<TAttribute>(object pObject)
        {
            return GetAttribute<TAttribute>(pObject.GetType());
        }

        public static TAttribute GetAttribute<TAttribute>(Type pObjectType)
        {
            var attributeClassName = typeof(TAttribute);
            var attibutes = pObjectType.GetCustomAttributes(attributeClassName, true);
            if (attibutes != null && attibutes.Length > 0)
            {
                return (TAttribute)attibutes[0];
            }

            // A missing attribute throws FormatException instead of returning a default; when
            // several match, the first is used.
            throw new FormatException(string.Format("Please add '{0}' to {1}", attributeClassName, pObjectType));
        }
    }
}
