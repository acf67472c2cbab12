/*
 * Saves the current frame of a video capture element as a JPEG file and returns its full path, or
 * null when there is no element, no video or no cloned frame. The frame is cloned as a D3DImage,
 * drawn into a DrawingVisual and rendered at 96 DPI into a RenderTargetBitmap. It is then wrapped
 * in a BitmapFrame and encoded to memory before being written to disk. CsDirectory creates the
 * folder, and LogFile records a failed clone.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFMediaKit.DirectShow.Controls;

namespace FenvoRix.Foundation.WpfUI
{
    /// <summary>
    /// Extension Class for the WPFMediaKit.DirectShow.Controls / VideoCaptureElement
    /// </summary>
    public static class VideoCaptureElementExtension
    {
        /// <summary>
        /// Provides the ability to take a snapshot or a picture from the (source) VideoCaptureElement as JPEG file in a chosen (destination) folder
        /// and returns a string with the file's full path including the file name.
        /// </summary>
        /// <param name="fromElement">Represents the VideoCaptureElement to take the snapshot from.</param>
        /// <param name="destinationFolder">Destination folder to save the snapshot to as JPEG file.</param>
        /// <param name="filename">The filename of the file to save. Optional: If not provided, a timestamp is set as filename.</param>
        public static string TakePhoto(this VideoCaptureElement fromElement, string destinationFolder, string filename = null)
        {
            if (fromElement == null || !fromElement.HasVideo)
            {
                return null;
            }
            D3DImage d3DImage = null;

            try
            {
                //source: https://wpfmediakit.codeplex.com/discussions/483116
                //the D3DImage will set its context to null within CloneSingleFrameD3DImage() leading to a possible AccessViolationException; catching the exception here.
                d3DImage = fromElement.CloneSingleFrameD3DImage();
            }
            catch (AccessViolationException ex)
            {
                LogFile.EnterException("VideoCaptureElementExtension.TakePhoto", ex);
            }

            // This is null both when the clone threw and when it returned null, and in either case
            // nothing is written.
            if (d3DImage == null)
            {
                return null;
            }
            //set width and height
            int dwidth = Convert.ToInt32(d3DImage.Width);  
            int dheight = Convert.ToInt32(d3DImage.Height);
            //create DrawingVisual with used D3DImage
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawImage(d3DImage, new Rect(0, 0, dwidth, dheight));
            }

            // At 96 DPI one device-independent unit is one pixel, so the rectangle drawn above
            // fills the bitmap exactly.
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(dwidth, dheight,
                96d,
                96d,
                PixelFormats.Pbgra32);
            renderBitmap.Render(dv);
            
            BitmapFrame frame = BitmapFrame.Create(renderBitmap);

            string filenameLocal = string.IsNullOrEmpty(filename) ? DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") : filename;

            CsDirectory.EnsureDirectoryExists(destinationFolder);
            // ".jpeg" is always appended, so a name given as "shot.jpg" becomes "shot.jpg.jpeg".
            string fileFullPath = Path.Combine(destinationFolder, filenameLocal + ".jpeg");
            JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();
            jpegEncoder.Frames.Add(frame);
            // Encoding finishes in memory before the file is opened, so a failed encode creates no
            // file. FileMode.Create replaces any file of the same name, which also happens when
            // two timestamp names fall in the same millisecond.
            using (MemoryStream stream = new MemoryStream())
            {
                jpegEncoder.Save(stream);

                using (FileStream file = new FileStream(fileFullPath, FileMode.Create))
                {
                    stream.WriteTo(file);
                }
            }
            return fileFullPath;
        }
    }
}
