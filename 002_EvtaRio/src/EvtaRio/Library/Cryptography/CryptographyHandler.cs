/*
 * Holds the single process-wide ICryptographer chosen by CreateInstance: NONE gives pass-through,
 * BASE_64 gives Base64, DES gives DES. Instance stays null until CreateInstance runs, and an
 * unknown type throws ArgumentException, leaving the previous instance in place.
 */
using System;

namespace EvtaRio.Library.Cryptography
{
    public class CryptographyHandler
    {        
        private static ICryptographer instance;
        public static ICryptographer Instance { get { return instance; } }

        public static void CreateInstance(CryptographyType pType)
        {
            switch (pType)
            {
                case CryptographyType.NONE:
                    instance = new None();
                    break;
                case CryptographyType.BASE_64:
                    instance = new Base64();
                    break;
                case CryptographyType.DES:
                    instance = new Des();
                    break;
                default:
                    throw new ArgumentException();                    
            }            
        }
    }
}
