namespace TelvaRia.Net
{
    /// <summary>
    /// Encapsulates informaiton about the image buffer passed back to the WinForm GUI 
    /// </summary>
    public struct IdeaImageFormat
    {
        public IDEA_TYPE Format;
        public int Width;
        public int Height;    
    };
}
