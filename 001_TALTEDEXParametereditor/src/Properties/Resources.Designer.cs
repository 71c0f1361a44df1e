namespace TALTEDEX.Parametereditor.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("TALTEDEX.Parametereditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Icon_Lupe16 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Lupe16"); } }
        internal static System.Drawing.Bitmap Icon_Zahnrad { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Zahnrad"); } }
        internal static System.Drawing.Bitmap Quit16x16 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Quit16x16"); } }
        internal static System.Drawing.Bitmap Scope { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Scope"); } }
        internal static System.Drawing.Icon Folder_geschlossen16x16 { get { return (System.Drawing.Icon)ResourceManager.GetObject("Folder_geschlossen16x16"); } }
        internal static System.Drawing.Icon Folder_Offen16x16 { get { return (System.Drawing.Icon)ResourceManager.GetObject("Folder_Offen16x16"); } }
        internal static System.Drawing.Icon Schloss16x16 { get { return (System.Drawing.Icon)ResourceManager.GetObject("Schloss16x16"); } }
    }
}
