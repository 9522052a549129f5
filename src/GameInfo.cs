using System.Xml.XPath;

namespace SkyrimFalloutVRConfigurationTool
{
    class GameInfo
    {
    }
}
