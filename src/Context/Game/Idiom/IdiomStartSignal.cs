using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Idiom
{
    /**
* 成语游戏的启动信号
*/
    public class IdiomStartSignal : Signal
    {
    }
}
