/*
 * Declares an exception type for connection failures, carrying no message or data.
 */
namespace TELLETIA.Lorbevio.Communications
{
	public class ConnectionErrorException : System.Exception
	{
		public ConnectionErrorException()
		{ }
	}
}
