// Stand-in for the Unity engine's UI (UnityEngine.UI) and sprites, with only the members that the game's
// scripts call. Nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        internal float alpha = 1;
        public string text = "";
        /// <summary>Nothing fades: the text takes the alpha at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
