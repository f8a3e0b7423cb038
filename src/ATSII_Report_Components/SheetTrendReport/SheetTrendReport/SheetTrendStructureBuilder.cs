/*
 * Draws an X-bar image for each trend data item, saves it as a PNG in the report's absolute image
 * folder and returns the saved paths in the same order as the input.
 */
using AlraLio.Utility;
using AlraLio.Utility.FileIO;

namespace SheetTrendReport
{
    using System.Collections.Generic;
    using System.Drawing;

    using Report;

    public class SheetTrendStructureBuilder : ISheetTrendStructureBuilder
    {
        /// <summary>
        /// The prefixes keep front and back images apart, since both sides are saved in the same
        /// folder.
        /// </summary>
        public const string IMAGE_PREFIX_FRONT = "front_";
        public const string IMAGE_PREFIX_BACK = "back_";

        private readonly IXBarTrendGraphGenerator _generator;
        private readonly IReportStructureBuilder reportStructure;
        private readonly ImageSaver _imageSaver;
        private readonly IFileUtility _fileUtility;

        public SheetTrendStructureBuilder(IXBarTrendGraphGenerator generator, IReportStructureBuilder reportStructure, ImageSaver imageSaver, IFileUtility fileUtility)
        {
            _generator = generator;
            this.reportStructure = reportStructure;
            _imageSaver = imageSaver;
            _fileUtility = fileUtility;
        }

        /// <summary>
        /// Index i of the returned list is the image for dataCollection[i];
        /// SheetTrendGraphGenerator depends on this to pair each path with its data. An empty
        /// collection gives an empty list.
        /// </summary>
        public IList<string> BuildStructure(string fileName, IList<XBarTrendGraphData> dataCollection, bool isFront)
        {
            string imageAbsolutePath = this.reportStructure.ImageFolderAbsolute;
            IList<string> paths = new List<string>();

            string prefix = isFront ? SheetTrendStructureBuilder.IMAGE_PREFIX_FRONT : SheetTrendStructureBuilder.IMAGE_PREFIX_BACK;

            for (int i = 0; i < dataCollection.Count; i++)
            {
                XBarTrendGraphData data = dataCollection[i];
                Image image = _generator.GenerateXBarImage(data);

                // The name depends only on side and position, for example the third back item
                // becomes "back_2.png", so a second call for the same side overwrites earlier
                // files.
                string fileString = string.Format("{0}{1}.png", prefix, i);
                string filePath = this._fileUtility.CombinePath(imageAbsolutePath, fileString);
                _imageSaver.Save(image, filePath);
                // The image is disposed as soon as it is saved; only its path is kept.
                image.Dispose();
                paths.Add(filePath);
            }
            return paths;
        }
    }
}
