// Replacement written for this project for the ImageProcessor library (and its WebP plugin), which is not
// available here. It hands the work on to SixLabors.ImageSharp and has only the members BaseController calls:
// ImageFactory.Load/Resize/Format/Quality/Save and the Jpeg, Png and WebP formats.
using System;
using System.IO;
using ImageProcessor.Imaging.Formats;
using WebPFormat = ImageProcessor.Plugins.WebP.Imaging.Formats.WebPFormat;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using JpegEncoder = SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder;
using PngEncoder = SixLabors.ImageSharp.Formats.Png.PngEncoder;
using SixLabors.ImageSharp.Formats.Webp;
using SixLabors.ImageSharp.Processing;

namespace ImageProcessor
{
    public class ImageFactory : IDisposable
    {
        private Image imagen;
        private IImageFormat formatoOriginal;
        private ISupportedImageFormat formato;
        private int calidad = 90;

        public ImageFactory Load(Stream stream)
        {
            imagen?.Dispose();
            imagen = Image.Load(stream, out formatoOriginal);
            return this;
        }

        /// <summary>Resizes to the given size; a 0 width or height keeps the aspect ratio (both 0: unchanged).</summary>
        public ImageFactory Resize(System.Drawing.Size size)
        {
            Cargada();
            int w = Math.Max(0, size.Width), h = Math.Max(0, size.Height);
            if (w > 0 || h > 0)
                imagen.Mutate(x => x.Resize(w, h));
            return this;
        }

        public ImageFactory Format(ISupportedImageFormat format)
        {
            formato = format;
            return this;
        }

        public ImageFactory Quality(int percentage)
        {
            calidad = Math.Min(100, Math.Max(1, percentage));
            return this;
        }

        public ImageFactory Save(Stream stream)
        {
            Cargada();
            IImageEncoder encoder;
            if (formato is JpegFormat)
                encoder = new JpegEncoder { Quality = calidad };
            else if (formato is PngFormat)
                encoder = new PngEncoder();
            else if (formato is WebPFormat)
                encoder = new WebpEncoder { Quality = calidad, FileFormat = WebpFileFormatType.Lossy };
            else
                encoder = Configuration.Default.ImageFormatsManager.FindEncoder(formatoOriginal);
            imagen.Save(stream, encoder);
            return this;
        }

        private void Cargada()
        {
            if (imagen == null) throw new InvalidOperationException("No image loaded: call Load first.");
        }

        public void Dispose()
        {
            imagen?.Dispose();
            imagen = null;
        }
    }
}

namespace ImageProcessor.Imaging.Formats
{
    /// <summary>
    /// This interface is empty in the stub. The library's ISupportedImageFormat declares members
    /// such as MimeType and Quality, which are absent here, so Save can only pick its encoder by
    /// the format's runtime type.
    /// </summary>
    public interface ISupportedImageFormat
    {
    }

    public class JpegFormat : ISupportedImageFormat
    {
    }

    public class PngFormat : ISupportedImageFormat
    {
    }
}

namespace ImageProcessor.Plugins.WebP.Imaging.Formats
{
    public class WebPFormat : ImageProcessor.Imaging.Formats.ISupportedImageFormat
    {
    }
}
