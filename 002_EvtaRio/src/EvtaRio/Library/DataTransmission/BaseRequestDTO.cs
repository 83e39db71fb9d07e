/*
 * Base for requests that carry a BaseUserData, serialized as the User field.
 */
namespace EvtaRio.Library.DataTransmission
{    
    public class BaseRequestDTO : IRequest
    {
        public BaseRequestDTO(BaseUserData User)
        {
            this.User = User;
        }

        public BaseUserData User { get; private set; }        
    }
}
