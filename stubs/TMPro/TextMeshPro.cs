// Stand-in for TextMesh Pro's TMPro.TextMeshPro (3D text component; library not available here): holds its text and font size.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Renderer
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
    }
}
