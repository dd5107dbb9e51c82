// Stand-in for the EnhancedUI and JsonFx plug-ins: src only imports their namespaces.
namespace EnhancedUI
{
}

namespace JsonFx.Json
{
}
