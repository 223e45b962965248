namespace Configure_Fennovik_License_Server.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx: the images the designers use.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Configure_Fennovik_License_Server.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static global::System.Drawing.Bitmap IDB_BUTTON_COPY { get { return GetBitmap("IDB_BUTTON_COPY"); } }
        internal static global::System.Drawing.Bitmap Search1 { get { return GetBitmap("Search1"); } }
        internal static global::System.Drawing.Bitmap IDB_DIALOG_QUESTION { get { return GetBitmap("IDB_DIALOG_QUESTION"); } }
        internal static global::System.Drawing.Bitmap IDB_ARROW_BLUE_MED_UP { get { return GetBitmap("IDB_ARROW_BLUE_MED_UP"); } }
        internal static global::System.Drawing.Bitmap IDB_ARROW_BLUE_MED_DOWN { get { return GetBitmap("IDB_ARROW_BLUE_MED_DOWN"); } }
    }
}
