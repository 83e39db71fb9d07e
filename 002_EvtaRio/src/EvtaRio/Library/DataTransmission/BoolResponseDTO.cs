/*
 * Single-flag response; JsonProperty lets Json.NET assign Result through its private setter.
 */
using Newtonsoft.Json;

namespace EvtaRio.Library.DataTransmission
{
    public class BoolResponseDTO : IResponse
    {
        public BoolResponseDTO(bool pResult)
        {
            Result = pResult;
        }

        [JsonProperty]
        public bool Result { get; private set; }
    }
}
