namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// Smoothing parameters; the smoothers take no parameters yet.
    /// </summary>
    public struct TransformSmoothParameters
    {
    }
}
