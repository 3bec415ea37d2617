// Replacement for the ArabicSupport Unity package, which no registry serves. LevelCanvasManager only
// names its namespace, and a namespace needs a type to exist, so it holds an empty one.
namespace ArabicSupport
{
	internal static class NamespacePlaceholder {}
}
