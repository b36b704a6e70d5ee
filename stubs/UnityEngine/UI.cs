// Stand-in for the Unity engine's UI package (UnityEngine.UI): components that hold what they show.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}
