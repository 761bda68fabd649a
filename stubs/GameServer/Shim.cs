// Stands in for the UnityEngine namespace that the linked CocService and Database files name in a
// `using` line; the server calls nothing from it.
namespace UnityEngine { }
