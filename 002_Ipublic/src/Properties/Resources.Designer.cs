namespace Ipublic.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 强类型资源类，按名称读取 Resources.resx 中的图片
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Ipublic.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap A00644 { get { return (Bitmap)ResourceManager.GetObject("A00644"); } }
        internal static Bitmap ajb121 { get { return (Bitmap)ResourceManager.GetObject("ajb121"); } }
        internal static Bitmap exit { get { return (Bitmap)ResourceManager.GetObject("exit"); } }
        internal static Bitmap tool { get { return (Bitmap)ResourceManager.GetObject("tool"); } }
    }
}
