using System.Resources;

namespace SetCoordinateSystem.Properties
{
    internal class Resources
    {
        internal static ResourceManager ResourceManager { get; } =
            new ResourceManager("SetCoordinateSystem.Properties.Resources", typeof(Resources).Assembly);
    }
}
