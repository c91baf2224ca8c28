/*
 * Exposes the two bitmaps of the embedded resource set "ClientUI.Properties.Resources" through one
 * lazily created ResourceManager, and each property reads its image by name on every get.
 */
namespace ClientUI.Properties
{
    /// <summary>
    /// The images of Resources.resx: blue_car (Run disabled) and green_car (Run enabled).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read of any image and then kept for the rest of the run.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ClientUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap blue_car
        {
            get
            {
                // GetObject returns null for a name missing from the resources, and the cast then
                // passes that null on.
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("blue_car")));
            }
        }

        internal static global::System.Drawing.Bitmap green_car
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("green_car")));
            }
        }
    }
}
