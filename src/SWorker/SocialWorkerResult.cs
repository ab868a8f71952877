/*
 * Enumerates three outcomes: Success, NotAvailable or Error.
 */
namespace SWorker
{
    public enum SocialWorkerResult
    {
        Success,
        NotAvailable,
        Error,
    }
}
