/*
 * Engine stand-in (not Unity): the two UnityEngine.UI components that the scripts use, holding the
 * values they set; nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    /// <summary>A scene's button calls its script's public handler; the host does that directly.</summary>
    public class Button : MonoBehaviour { }
}
