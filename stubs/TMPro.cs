// Stand-in for TextMesh Pro: its text components hold their text only.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }

    public class TMP_InputField : Behaviour
    {
        public string text;
    }
}
