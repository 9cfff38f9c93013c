// Stands in for Unity's engine: the UI graphics (Graphic, Text, Image, RawImage); they hold what they would draw.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
        // Reaches the alpha at once: the stand-in's frames draw nothing in between.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        // Plain estimate: a line of fontSize for each text line (no wrapping here).
        public float preferredHeight { get { return fontSize * (_text.Count(c => c == '\n') + 1); } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
