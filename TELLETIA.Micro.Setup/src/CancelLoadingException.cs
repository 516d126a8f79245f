/*
 * Empty exception that Licensing.Initialise throws to abort loading.
 */
namespace TELLETIA.Micro.Setup
{
    public class CancelLoadingException : System.Exception
    {
    }
}
