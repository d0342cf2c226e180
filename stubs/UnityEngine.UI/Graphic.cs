// Stand-in for UnityEngine.UI's graphics (Graphic, MaskableGraphic, Text, Image, RawImage): they keep their state, nothing is drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultGraphicMaterial;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial
        {
            get { return s_DefaultGraphicMaterial ?? (s_DefaultGraphicMaterial = new Material(Shader.Find("UI/Default"))); }
        }

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultGraphicMaterial; } set { m_Material = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    /// <summary>A label. The preferred sizes are worked out from the characters and the font size (wide glyphs a full em, others half).</summary>
    public class Text : MaskableGraphic
    {
        private static readonly Regex s_Tags = new Regex("<[^>]*>");

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        public virtual float preferredWidth
        {
            get
            {
                float width = 0;
                foreach (var line in Lines()) width = Math.Max(width, LineWidth(line));
                return width;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                float limit = rectTransform != null ? rectTransform.rect.width : 0;
                int count = 0;
                foreach (var line in Lines())
                    count += limit > 0 ? Math.Max(1, (int)Math.Ceiling(LineWidth(line) / limit)) : 1;
                return count * m_FontSize;
            }
        }

        public void FontTextureChanged() { }

        private string[] Lines()
        {
            return string.IsNullOrEmpty(text) ? new string[0] : s_Tags.Replace(text, "").Split('\n');
        }

        private float LineWidth(string line)
        {
            float width = 0;
            foreach (char c in line) width += c >= 0x2E80 ? m_FontSize : m_FontSize * 0.5f;
            return width;
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        /// <summary>Sizes the rect to the sprite; a blank placeholder sprite (no size) leaves it as it is.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null || m_Sprite.rect.width <= 0 || m_Sprite.rect.height <= 0) return;
            // Unlike Unity, which also sets anchorMax to anchorMin and divides the sprite size by
            // the image's pixels per unit, this stub copies the sprite rect's width and height
            // straight into sizeDelta.
            rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }
}
