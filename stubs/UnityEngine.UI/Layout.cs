// Stand-in for UnityEngine.UI's layout and effect components (ContentSizeFitter, CanvasScaler, Shadow, Outline): they keep their settings and do nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only the horizontal fit is kept. Unity's ContentSizeFitter also has a verticalFit setting.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }

        [SerializeField] private FitMode m_HorizontalFit;

        public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; } }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] private float m_MatchWidthOrHeight;

        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
    }

    public class Outline : Shadow { }
}
