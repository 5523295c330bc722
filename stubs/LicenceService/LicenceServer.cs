// Stand-in for the vendor's licence service, which cannot be reached from here. It always refuses:
// no key is valid, no product is activated, and every activation is turned down. Nothing sets it
// to accept.
namespace LicenceService
{
    public static class LicenceServer
    {
        public const string Refusal = "The licence service refused the activation.";

        public static bool IsValidLicense(string product, string license, string email)
        {
            return false;
        }

        /// <summary>
        /// Whether the product is activated on this machine, and the trial days it has left.
        /// </summary>
        public static bool GetStatus(string product, out int daysLeft)
        {
            daysLeft = 0;
            return false;
        }

        /// <summary>
        /// Sends the e-mail and key; the answer's text comes back in answer.
        /// </summary>
        public static bool Activate(string product, string email, string license, out string answer)
        {
            answer = Refusal;
            return false;
        }
    }
}
