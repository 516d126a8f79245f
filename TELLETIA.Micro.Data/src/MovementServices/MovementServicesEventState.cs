/*
 * States a movement services event passes through, starting at New, which is zero.
 */
namespace TELLETIA.Micro.Data.MovementServices
{
    public enum MovementServicesEventState
    {
        New = 0,
        Transmitted,
        Accepted,
        Error,
        Deleted
    }
}
