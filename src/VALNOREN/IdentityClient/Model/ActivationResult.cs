/*
 * Outcome flags of an activation: errors and activation.
 */
namespace VALNOREN.IdentityClient.Model
{
    public class ActivationResult
    {
        public bool HasErrors { get; set; }

        public bool IsActivated { get; set; }
    }
}
