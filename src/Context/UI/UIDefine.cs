/*
 * Links each UI window identifier to the view class that implements it, and derives the reverse
 * lookup from view class back to identifier. NameDefineDict is a fixed table filled once when
 * UIDefine is first touched. Each of its entries pairs a view Type with a GameObject that is null
 * here. TypeNameDict is built from that table on its first read, cached in a static field, and
 * handed back unchanged afterwards, so it reflects the table only as it stood at that moment.
 * OpenType is a separate two-value enum with no link to either table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.RedPacketActivity;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game.Scene;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Static, so the tables below exist once and are shared by every caller; the dictionary
    /// initializer runs during type initialization.
    /// </summary>
    public static class UIDefine
    {
        /// <summary>
        /// UI视窗名称
        /// </summary>
        public enum Name
        {
            /// <summary>
            /// Only the first member has an explicit value, and every later one is one more than
            /// the one above it. So Login is 23 and Invalid is 57, and inserting a member in the
            /// middle changes the number of every member after it.
            /// </summary>
            BeginnerGuide = 0, //新手引导
            HallMain,          //主大厅界面
            IdiomMain,          //成语接龙主页面
            IdiomFillInTheBlank,//成语界面
            IdiomFillInTheBlankSuccess,//成语界面
            IdiomBuy,      //买东西购物界面
            IdiomGetTiLi,  //领体力获得金币界面
            IdiomRoleLevelUp,    //角色升级领取钱币界面
            IdiomRoleInfo,     //角色信息界面
            IdiomGetSomethingSuccess,   //获得钱币界面
            IdiomXianYouTuJian,          //仙友图鉴界面
            IdiomXianYouInfo,           //仙友信息界面
            IdiomXunXian,              //寻仙界面
            IdiomGetTiShi,              //获得体力的体力不足界面
            IdiomReward,                //领取奖励界面
            IdiomDianJiangTai,          //点将台界面
            IdiomGetHeroSuccess,        //恭喜获得新的仙友界面
            AntiAddiction,  //防沉迷弹窗界面
            RealNameAuthentication, //实名认证
            PrivateAgreement,  //隐私协议授权
            CashDeliveryMain,   //提现主界面

            CashDeliveryDetail,  //红包详情弹窗


            /// <summary>
            /// LanguageSwitch has no entry in NameDefineDict, as is also true for BeginnerGuide,
            /// HallMain and IdiomGetTiShi, so a lookup by these names finds no view type.
            /// </summary>
            LanguageSwitch, //语言切换界面

            Login,  //登陆界面
            MessageBox, //信息框
            MessageBox1, //信息框1
            MessageBox2, //信息框2
            MessageBox3, //信息框3
            MessageTextBox, //信息框输入文本
            MessageBoxBuy, //购买信息框
            MessageBoxConnection, //连接不稳定界面

            SceneLoading, //场景加载界面

            CashDeliveryFail, //提现失败弹窗
            CashDeliveryRank, //提现排行榜弹窗 
            CashDeliveryRecord, //提现记录弹窗
            CashDeliveryRule, //提现规则弹窗
            CashDeliveryQueue, //提现排队弹窗

            SevenDaySign,//七天登陆签到界面
            GetRedCoin,//领取金币界面
            TiXian,//提现界面
            RedPackRecord,//红包记录界面
            TiXianDes,//提现描述界面
            Wallet,//钱袋界面
            Plan,//计划
            Work,//发放纸币界面
            GetPaperCoin,//领取纸币界面
            GetCoinReward,//领取金币奖励界面

            RedPacketTiXian,//红包兑换界面
            RedPacketTiXianJiLu,//红包记录界面

            /// <summary>
            /// From EditorBuilder down to Invalid, no member is given a view type in the
            /// NameDefineDict table below.
            /// </summary>
            EditorBuilder,//编辑模式创建的物体  
            RewardPlayAdvert,
            RewardBox,
            RewardInvite,
            RewardLookAdvert,
            RewardElimContinue,
            RewardElimFormCheckin,
            RewardElimFormInvite,
            Invalid,
        }

        public enum OpenType
        {
            /// <summary>
            /// FullScreen is set to 0 and PopUp follows as 1, so an OpenType field left at its
            /// default value reads as FullScreen.
            /// </summary>
            FullScreen = 0,
            PopUp,
        }

        /// <summary>
        /// Each key may appear once: the collection initializer calls Add for every entry, so a
        /// repeated Name would throw ArgumentException while UIDefine is being initialized, and the
        /// type would then fail on first use with TypeInitializationException. readonly fixes only
        /// the reference; the dictionary's contents can still be added to, removed or replaced
        /// through IDictionary. KeyValuePair is a struct, so giving an entry a GameObject means
        /// storing a new pair under its Name rather than editing the existing one.
        /// </summary>
        public readonly static IDictionary<Name, KeyValuePair<Type, GameObject>> NameDefineDict = new Dictionary<Name, KeyValuePair<Type, GameObject>>()
        {
            {
                Name.IdiomMain,
                new KeyValuePair<Type, GameObject>(typeof(IdiomMainUIView), null)
            },
            {
                Name.IdiomFillInTheBlank,
                new KeyValuePair<Type, GameObject>(typeof(IdiomFillInTheBlankUIView), null)
            },
            {
                Name.IdiomFillInTheBlankSuccess,
                new KeyValuePair<Type, GameObject>(typeof(IdiomFillInTheBlankSuccessUIView), null)
            },
            {
                Name.IdiomBuy,
                new KeyValuePair<Type, GameObject>(typeof(IdiomBuyUIView), null)
            },
            {
                Name.IdiomGetTiLi,
                new KeyValuePair<Type, GameObject>(typeof(IdiomGetTiLiUIView), null)
            },
            {
                Name.IdiomGetSomethingSuccess,
                new KeyValuePair<Type, GameObject>(typeof(IdiomGetSomethingSuccessUIView), null)
            },
            {
                Name.IdiomRoleLevelUp,
                new KeyValuePair<Type, GameObject>(typeof(IdiomRoleLevelUpUIView), null)
            },
            {
                Name.IdiomRoleInfo,
                new KeyValuePair<Type, GameObject>(typeof(IdiomRoleInfoUIView), null)
            },
            {
                Name.IdiomXianYouTuJian,
                new KeyValuePair<Type, GameObject>(typeof(IdiomXianYouTuJianUIView), null)
            },
            {
                Name.IdiomXianYouInfo,
                new KeyValuePair<Type, GameObject>(typeof(IdiomXianYouInfoUIView), null)
            },
             {
                Name.IdiomXunXian,
                new KeyValuePair<Type, GameObject>(typeof(IdiomXunXianUIView), null)
            },
            {
                Name.IdiomReward,
                new KeyValuePair<Type, GameObject>(typeof(IdiomRewardUIView), null)
            },
            {
                Name.IdiomDianJiangTai,
                new KeyValuePair<Type, GameObject>(typeof(IdiomDianJiangTaiUIView), null)
            },
            {
                Name.IdiomGetHeroSuccess,
                new KeyValuePair<Type, GameObject>(typeof(IdiomGetHeroSuccessUIView), null)
            },
            {
                Name.AntiAddiction,
                new KeyValuePair<Type, GameObject>(typeof(AntiAddictionUIView), null)
            },
            {
                Name.CashDeliveryMain,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryMainUIView), null)
            },
            {
                Name.CashDeliveryDetail,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryDetailUIView), null)
            },
            {
                Name.RealNameAuthentication,
                new KeyValuePair<Type, GameObject>(typeof(RealNameAuthenticationUIView), null)
            },
            {
                Name.PrivateAgreement,
                new KeyValuePair<Type, GameObject>(typeof(PrivateAgreementUIView), null)
            },
            {
                Name.Login,
                new KeyValuePair<Type, GameObject>(typeof(LoginUIView), null)
            },
            {
                Name.MessageBox,
                new KeyValuePair<Type, GameObject>(typeof(MessageBoxUIView), null)
            },
            {
                Name.MessageBox1,
                new KeyValuePair<Type, GameObject>(typeof(MessageBox1UIView), null)
            },
            {
                Name.MessageBox2,
                new KeyValuePair<Type, GameObject>(typeof(MessageBox2UIView), null)
            },
            {
                Name.MessageBox3,
                new KeyValuePair<Type, GameObject>(typeof(MessageBox3UIView), null)
            },
            {
                Name.MessageTextBox,
                new KeyValuePair<Type, GameObject>(typeof(MessageTextBoxUIView), null)
            },
            {
                Name.MessageBoxBuy,
                new KeyValuePair<Type, GameObject>(typeof(MessageBoxBuyUIView), null)
            },
            {
                Name.MessageBoxConnection,    
                new KeyValuePair<Type, GameObject>(typeof(MessageBoxConnectionUIView), null)
            },
            {
                Name.SceneLoading,
                new KeyValuePair<Type, GameObject>(typeof(SceneLoadingUIView), null)
            },
            {
                Name.CashDeliveryFail,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryFailUIView), null)
            },
            {
                Name.CashDeliveryRank,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryRankUIView), null)
            },
            {
                Name.CashDeliveryRecord,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryRecordUIView), null)
            },
            {
                Name.CashDeliveryRule,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryRuleUIView), null)
            },
            {
                Name.CashDeliveryQueue,
                new KeyValuePair<Type, GameObject>(typeof(CashDeliveryQueueUIView), null)
            },
            {
                Name.SevenDaySign,
                new KeyValuePair<Type, GameObject>(typeof(SevenDaySignUIView), null)
            },
            {
                Name.GetRedCoin,
                new KeyValuePair<Type, GameObject>(typeof(GetRedCoinUIView), null)
            },
            {
                Name.TiXian,
                new KeyValuePair<Type, GameObject>(typeof(TiXianUIView), null)
            },
            {
                Name.RedPackRecord,
                new KeyValuePair<Type, GameObject>(typeof(RedPackRecordUIView), null)
            },
            {
                Name.TiXianDes,
                new KeyValuePair<Type, GameObject>(typeof(TiXianDesUIView), null)
            },
            {
                Name.Wallet,
                new KeyValuePair<Type, GameObject>(typeof(WalletUIView), null)
            },
            {
                Name.Plan,
                new KeyValuePair<Type, GameObject>(typeof(PlanUIView), null)
            },
            {
                Name.Work,
                new KeyValuePair<Type, GameObject>(typeof(WorkUIView), null)
            },
            {
                Name.GetPaperCoin,
                new KeyValuePair<Type, GameObject>(typeof(GetPaperCoinUIView), null)
            },
            {
                Name.GetCoinReward,
                new KeyValuePair<Type, GameObject>(typeof(GetCoinRewardUIView), null)
            },
            {
                Name.RedPacketTiXian,
                new KeyValuePair<Type, GameObject>(typeof(RedPacketTiXianUIView), null)
            },
            {
                Name.RedPacketTiXianJiLu,
                new KeyValuePair<Type, GameObject>(typeof(RedPacketTiXianJiLuUIView), null)
            },
        };

        /// <summary>
        /// Cache for TypeNameDict; stays null until that property is first read, and is not
        /// refreshed afterwards.
        /// </summary>
        private static IDictionary<Type, Name> _typeNameDict;
        /// <summary>
        /// Reverse of NameDefineDict, from view Type to window Name, for callers that hold a view
        /// type and need its identifier.
        /// </summary>
        public static IDictionary<Type, Name> TypeNameDict
        {
            get
            {
                // After the first build, every read returns the cached instance, so entries added
                // to or removed from NameDefineDict later are not seen here.
                if(null != _typeNameDict)
                {
                    return _typeNameDict;
                }

                _typeNameDict = new Dictionary<Type, Name>();
                // Walks every Name entry; the view Type (pair.Value.Key) becomes the key and the
                // Name becomes the value. For example, the IdiomMain entry adds IdiomMainUIView
                // mapped to Name.IdiomMain.
                foreach(var pair in NameDefineDict)
                {
                    // Two Names sharing one view Type would make Add throw, so instead the first
                    // pair enumerated keeps the slot and each later one is skipped. Dictionary
                    // enumeration order is not part of its contract, so which Name wins is not
                    // something to rely on. In the table above each view Type is listed once, so
                    // no pair is skipped.
                    if(_typeNameDict.ContainsKey(pair.Value.Key))
                    {
                        // Passes the duplicated Type itself to LogManager.LogError before moving
                        // on to the next entry.
                        LogManager.LogError(pair.Value.Key);
                        continue;
                    }
                    _typeNameDict.Add(pair.Value.Key, pair.Key);
                }
                // Returns the same dictionary object that the cache now holds, so callers that
                // edit it change what every later read of TypeNameDict sees.
                return _typeNameDict;
            }
        }
    }
}
