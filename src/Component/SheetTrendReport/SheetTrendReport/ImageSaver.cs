/*
 * Writes an image to the given path through Image.Save; the method is virtual, so it can be
 * overridden.
 */
namespace SheetTrendReport
{
    using System.Drawing;

    public class ImageSaver
    {
        public virtual void Save(Image image, string fileName)
        {
            image.Save(fileName);
        }
    }
}
