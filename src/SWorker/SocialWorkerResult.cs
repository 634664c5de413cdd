/*
 * Three result codes: Success as 0, NotAvailable as 1 and Error as 2.
 */
namespace SWorker
{
	public enum SocialWorkerResult
	{
		Success = 0,
		NotAvailable = 1,
		Error = 2,
	}
}
