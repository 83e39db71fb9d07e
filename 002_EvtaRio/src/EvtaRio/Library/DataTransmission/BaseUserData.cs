/*
 * Immutable user identity that is set only through the constructor; Json.NET writes its public
 * getters into the request JSON.
 */
namespace EvtaRio.Library.DataTransmission
{    
    public class BaseUserData
    {
        public BaseUserData(string pPlayerId, string pCategory, int pOperators)
        {
            this.PlayerId = pPlayerId;
            this.Category = pCategory;
            this.Operators = pOperators;
        }

        public string PlayerId { get; private set; }
        public string Category { get; private set; }
        public int Operators { get; private set; }
    }
}
