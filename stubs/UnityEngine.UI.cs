/*
 * Engine stand-in (not Unity): the two UnityEngine.UI components that the scripts use, holding the
 * values they set; nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Kept within 0 and 1, as the engine keeps it.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    /// <summary>A scene's button calls its script's public handler; the host does that directly.</summary>
    public class Button : MonoBehaviour { }
}
