namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// UI动效名，对应UIDynamicEffectConfig中的Name
    /// </summary>
    public enum UIDynamicEffectName
    {
        Prompt,       //飘字提示
        QiPao,        //气泡
        ConsumeTiLi,  //消耗体力飞行
        IdiomYunMove, //云层移动
        SmokePuff,    //烟雾
    }
}
