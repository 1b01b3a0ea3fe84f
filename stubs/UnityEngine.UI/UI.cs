// Stand-in for the engine's UI: buttons, images and texts hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
