/// <summary>
/// Namespace named by a using line (NotificationManager); the server-operator types it was meant
/// for live in the global namespace.
/// </summary>
namespace GCOperator
{
}
