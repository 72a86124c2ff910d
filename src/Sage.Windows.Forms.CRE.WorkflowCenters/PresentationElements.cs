/*
 * Supplies the introduction image from a resource embedded in this assembly. Each read of the
 * property decodes a new Image, and it returns null when the resource cannot be found.
 */
using System.Drawing;
using System.Reflection;
using System.IO;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
    public class PresentationElements
    {
        /// <summary>
        /// This is the image displayed if there are no messages to display.
        /// </summary>
        public static Image WorkflowCentersIntroImage
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                if (null != assembly)
                {
                    // The resource name is the default namespace plus the Images folder plus the
                    // file name, so moving or renaming the image makes this return null.
                    Stream imageStream = assembly.GetManifestResourceStream("Sage.Windows.Forms.CRE.WorkflowCenters.Images.WorkflowCentersIntro.jpg");

                    if (null != imageStream)
                    {
                        return Bitmap.FromStream(imageStream);
                    }
                }

                return null;
            }
        }   
    }
}
