/*
 * Holds the GuangBo constants: the ids of client-side broadcasts, the channels a broadcast can
 * belong to, and the table of UI screens each channel plays on. GuangBoModel scans sGuangBoUIDic
 * to find the channel of the top active UI. Only Main is mapped, to IdiomMain, so any other screen
 * yields All.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoDefine
    {
        public enum ClientGuangBoType
        {
            ZhuangBeiHuiShou = 1,
            TankZhiHuan = 2,
            TankZhuanJing = 3,
            TuZhuang = 4,
            Level = 5,
            EquipPeiJian = 6,
            HelloWord = 7,
            
            
            
            DaXiYangBiLeiJiJiangLaiXi = 20000,
            DaXiYangBiLeiAlreadyLaiXi = 20001,
            MaQiNuoFangXianJiJiangLaiXi = 20002,
            MaQiNuoFangXianAlreadyLaiXi = 20003,
        }

        public enum GuangBoChannelType
        {
            Main,
            QiangDiLaiXi,
            ZhenYing, //阵营
            JingJiChang,
            /// <summary>
            /// All is also what GuangBoModel returns when no UI is open, and it stops the rotation
            /// for this channel.
            /// </summary>
            All,
        }

        //在什么UI上显示
        public static readonly
            TwoWayDictionary<GuangBoChannelType, List<UIDefine.Name>>
            sGuangBoUIDic = new TwoWayDictionary<GuangBoChannelType, List<UIDefine.Name>>
            {
                {
                    GuangBoChannelType.Main,
                    new List<UIDefine.Name>
                    {
                        UIDefine.Name.IdiomMain,
                        
                    }
                },
                
            };
    }
}
