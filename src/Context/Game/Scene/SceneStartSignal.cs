using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// 场景开始信号
    /// </summary>
    public class SceneStartSignal : Signal
    {
    }
}
