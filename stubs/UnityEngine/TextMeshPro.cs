// Stand-in for the TextMeshPro package, not the package: a text holder with no rendering.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
        /// <summary>
        /// Color32 in this stub; TextMeshPro's color is a float Color.
        /// </summary>
        public Color32 color;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
