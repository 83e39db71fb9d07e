/*
 * Envelope that HTTPHandler sends: the request JSON is encoded by the current CryptographyHandler
 * instance and serialized as a Message field.
 */
using Newtonsoft.Json;
using EvtaRio.Library.Cryptography;

namespace EvtaRio.Library.DataTransmission
{
    public class PlainTextRequestDTO : IRequest
    {
        public PlainTextRequestDTO(string pMessage)
        {
            Message = pMessage;            
        }

        public string Message { get; private set; }

        public string Serialize()
        {
            Message = CryptographyHandler.Instance.Encode(Message);
            return JsonConvert.SerializeObject(this);
        }
    }
}
