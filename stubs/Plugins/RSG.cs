// Stand-in for RSG (the promise library's namespace): the game only imports it. A namespace exists
// in an assembly only through its types, so it holds one internal, empty class.
namespace RSG
{
	/// <summary>Makes the namespace exist for the game's using directive; nothing uses it.</summary>
	static class NamespaceAnchor
	{
	}
}
