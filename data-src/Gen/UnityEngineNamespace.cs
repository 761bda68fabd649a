// Stands in for the UnityEngine namespace: six Database record files say `using UnityEngine;`
// but use nothing from it, so the generator only needs the namespace to exist.
namespace UnityEngine
{
	internal static class GenNamespaceMarker { }
}
