// Stand-in for namespaces of outside code that the game names only in using lines (ui, ui.data, Mod,
// mygame.dorderio.prometheus); the game uses no type from them. A namespace with no type is not
// visible to another assembly, so each holds an empty internal class.
namespace ui
{
    internal static class NamespaceMarker
    {
    }
}

namespace ui.data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Mod
{
    internal static class NamespaceMarker
    {
    }
}

namespace mygame.dorderio.prometheus
{
    internal static class NamespaceMarker
    {
    }
}
