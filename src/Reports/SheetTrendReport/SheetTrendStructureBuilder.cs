/*
 * Renders each XBar trend data item to a bitmap, saves it as a PNG in the report's absolute image
 * folder and returns paths relative to the report. Files are named by side prefix and zero-based
 * position. For example, the second back-side item is saved at CombinePath(folder,
 * "back_image_1.png") and returned as the relative folder plus "/back_image_1.png".
 */
using System.Collections.Generic;
using System.Drawing;
using Report;
using XRite.Utility.FileIO;

namespace SheetTrendReport
{
    public class SheetTrendStructureBuilder: ISheetTrendStructureBuilder
    {

        private IXBarTrendGraphGenerator _graphGenerator;
        protected IReportStructureBuilder _reportStructure;
        protected ImageSaver _saver;
        protected IFileUtility _fileUtility;

        public SheetTrendStructureBuilder(
                    IXBarTrendGraphGenerator graphGenerator,
                    IReportStructureBuilder reportStructure,
                    ImageSaver saver,
                    IFileUtility fileUtility
                    )
        {
            _graphGenerator = graphGenerator;
            _reportStructure = reportStructure;
            _saver = saver;
            _fileUtility = fileUtility;
        }

        #region ISheetTrendStructureBuilder Members

        public IList<string> BuildStructure(string fileName, IList<XBarTrendGraphData> dataCollection, bool isFront)
        {
            IList<string> images = new List<string>();

            // The absolute folder is read once per call and reused for every image.
            string dataDir = _reportStructure.ImageFolderAbsolute;

            int i = 0;

            foreach (XBarTrendGraphData data in dataCollection)
            {
                Bitmap image = _graphGenerator.GenerateXBarImage(data);
                
                // Both sides number their images from 0 in the same folder, so only the prefix
                // keeps front and back files apart.
                string prefix = isFront ? "front_" : "back_";
                string outputFileName =
                    _fileUtility.CombinePath(dataDir, string.Format("{0}image_{1}.png", prefix, i));
                _saver.Save(image, outputFileName);
                // The returned path is built by joining with "/" directly rather than through
                // CombinePath.
                string uri =
                    _reportStructure.ImageFolderRelative + "/" + string.Format("{0}image_{1}.png", prefix, i);

                images.Add(uri);
                i++;
            }

            // An empty collection saves nothing and returns an empty list.
            return images;
        }

        #endregion
    }
}
