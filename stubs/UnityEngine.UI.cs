// Stand-in for Unity's UI package (UnityEngine.UI): the Button, Text and Slider members these scripts
// set and read. Clicks are sent by the host, which checks the button first as the engine's UI does.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}
