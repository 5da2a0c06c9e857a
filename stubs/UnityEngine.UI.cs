// Stand-in for UnityEngine.UI and TextMeshPro (TMPro): an image's sprite and a text's string. There is
// no layout, so SetNativeSize changes nothing.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        public void SetNativeSize() { }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
