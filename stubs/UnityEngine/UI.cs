/*
 * Plain stand-in for the Unity engine's UI: a text label.
 */
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}
