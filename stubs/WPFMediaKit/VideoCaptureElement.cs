// Stand-in for WPFMediaKit's VideoCaptureElement (the WPFMediaKit package is not served here).
// It stands for a camera: with no device there is no video, so no frame is ever cloned.
// In a real program the WPFMediaKit package takes its place.
using System.Windows;
using System.Windows.Interop;

namespace WPFMediaKit.DirectShow.Controls
{
    public class VideoCaptureElement : FrameworkElement
    {
        /// <summary>
        /// Always false, unlike WPFMediaKit, which reports live video.
        /// </summary>
        public bool HasVideo => false;

        public D3DImage CloneSingleFrameD3DImage()
        {
            return null;
        }
    }
}
