namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// The edges of the camera's view that the tracked body is close to.
    /// </summary>
    [System.Flags]
    public enum FrameEdges
    {
        None = 0,
        Far = 0x1,
        Near = 0x2,
        Left = 0x4,
        Right = 0x8
    }
}
