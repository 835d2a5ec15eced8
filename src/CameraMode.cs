namespace MyWebcam
{
    /// <summary>
    /// One mode from ffmpeg's dshow option listing, as read by GetCameraModes.
    /// </summary>
    public class CameraMode
    {
        public string PixelFormat { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int MinFps { get; set; }
        public int MaxFps { get; set; }
    }
}
