/*
 * Common response shape: status, error message and code, a read-only Success flag, two tokens and
 * the URL it came from.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Utilities;
    
    public interface IJResponse
    {
        ResponseStatus Status { get; set; }
        
        string ErrorMessage { get; set; }
        
        string ErrorCode { get; set; }
        
        bool Success { get; }

        string Token { get; set; }

        string SearchToken { get; set; }

        string FromURL { get; set; }
    }
}
