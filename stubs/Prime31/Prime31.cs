// Stand-in for the Prime31 plugins: the namespace only (SCENE.cs imports it and uses nothing from it).
namespace Prime31
{
	internal static class NamespaceMarker { }
}
