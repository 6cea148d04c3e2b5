// Stands in for the UnityEngine.EventSystems namespace, which the scripts import and do not use.
namespace UnityEngine.EventSystems
{
	internal static class Namespace
	{
	}
}
