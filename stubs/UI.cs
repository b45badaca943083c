// Stand-in for the Unity engine's UI (UnityEngine.UI), not the game's code: the image that shows the cursor.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
