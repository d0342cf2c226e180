namespace com.bribevex.SDK
{
    public enum ActingType
    {
        Position,//设置Transform的localPosition
        RectPosition,//设置RectTransform的anchoredPosition
        LineRendererStartPosition,//设置LineRenderer的起始位置
        LineRendererEndPosition,//设置LineRenderer的完结位置
        Scale,//设置Transform的localScale
        Rotation,//设置Transform的localRotation
        Color,//设置Graphic的Color
        Alpha,//设置CanvasGroup或SpriteRenderer的Alpha
        ImageFill,//设置Image的填充率
        ImageTiled,//设置Image的铺展率
        TextNumber,//设置Text从一个数到另一个数
    }
}
