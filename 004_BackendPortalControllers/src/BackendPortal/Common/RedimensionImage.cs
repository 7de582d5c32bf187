using System.Collections.Generic;

namespace BackendPortal.Common
{
    /// <summary>
    /// Base class that we use for coping data from one to the another action.
    /// </summary>
    public class RedimensionImage
    {
        /// <summary>
        /// Id from image
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// List widths for image resize
        /// </summary>
        public IList<int> Widths { get; set; }

        /// <summary>
        /// Quality for this image => 0-100
        /// </summary>
        public int Quality { get; set; }

        /// <summary>
        /// Height for image
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// File name pattern with [id] and [formato] placeholders, e.g. Novedad_[id].[formato]
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Directory Name from models and Id, for example Editor
        /// </summary>
        public string DirectoryName { get; set; }
    }

    /// <summary>
    /// Outcome of an image operation: a success flag plus any error text.
    /// </summary>
    public class Result
    {
        public bool IsEverythingGood { get; set; }

        public string Errors { get; set; }
    }
}
