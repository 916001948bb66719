// Placeholders for SDK namespaces that the plug-ins import but take nothing from.
namespace GeoEngine.Processing.GXNet
{
    /// <summary>Placeholder: the plug-ins use nothing of this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace GeoEngine.Utility.GXNet
{
    /// <summary>Placeholder: the plug-ins use nothing of this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace GmsAlgorithms.Managed
{
    /// <summary>Placeholder: the plug-ins use nothing of this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace Ixritra.Gmsys2D.Interface
{
    /// <summary>Placeholder: the plug-ins use nothing of this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace Ixritra.GX.Controls.UniqueControls
{
    /// <summary>Placeholder: the plug-ins use nothing of this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}
