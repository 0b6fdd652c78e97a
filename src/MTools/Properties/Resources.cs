using System.Drawing;

namespace MTools.Properties
{
    /// <summary>
    /// 窗体图标。原图缺失，X_48.ico 是一个空白的 48×48 占位图标，嵌入在程序集中。
    /// </summary>
    internal class Resources
    {
        internal static Icon X_48
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("MTools.Properties.X_48.ico")); }
        }
    }
}
