// Namespaces of the host's libraries that src/ imports with a using directive but takes no type from
// (Services, WBizzLogics, ToolsUI, WSecurity.BLL). A namespace exists only through a type, so each holds an empty one.
namespace Services { internal static class NamespaceMarker { } }
namespace WBizzLogics { internal static class NamespaceMarker { } }
namespace ToolsUI { internal static class NamespaceMarker { } }
namespace WSecurity.BLL { internal static class NamespaceMarker { } }
