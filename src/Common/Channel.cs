using UnityEngine;

namespace com.bribevex.Common
{
    public enum Channel
    {
        Default = 1, //Debug渠道
        UC = 2,	//UC
        TAP = 3,//taptap
        YiJie4399 = 4,

        DefaultB = 5,//经理渠道
        YiJie360 = 6,
        YiJie_JinLi=7,//易接经理渠道
        YiJie_Dl = 8,//易接大陆渠道
        IOSDefault = 10000,
    }
}
