// Stand-in for the EnhancedUI and JsonFx plug-ins: src only imports their namespaces.
namespace EnhancedUI
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace JsonFx.Json
{
    internal static class NamespacePlaceholder
    {
    }
}
