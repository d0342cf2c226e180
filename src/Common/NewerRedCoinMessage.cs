/*
 * Acts as a MonoBehaviour singleton that sends game requests to the server and feeds the replies
 * back into NewerRedCoinModel and the UI signals. Init must run first. It starts NetworkManager,
 * hooks its error callback and sets isInit; until then Update and DispatchMessage do nothing. Each
 * Send method builds a request object and sends it. Update takes one buffered reply per frame and
 * hands it to DispatchMessage. DispatchMessage checks errorCode, then parses the reply into the
 * type that matches message.Type and calls the HandleMessage overload that updates the model and
 * refreshes views. A small string-keyed listener table lets a caller attach a one-shot callback to
 * a reply type, as SendVideo does.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using com.bribevex.SDK.Http;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.Login;

namespace com.bribevex.Common
{
    /// <summary>
    /// 新红包消息发送及接受处理
    /// </summary>
    public class NewerRedCoinMessage : MonoBehaviour
    {
        /// <summary>
        /// 为什么要无视断线重连的阻碍
        /// 因为, 还是有网络情况可能会影响断线重连
        /// 断线重连时已经连接成功, 但是还发不出消息(Server未处理), 就会导致初始化进入异常失败
        /// 因此, 添加登录成功的标志, 在断线时做处理, 不在之前的步骤报错
        /// </summary>
        public static NewerRedCoinMessage Instance;
        /// <summary>
        /// Becomes true only when a LOGIN reply is handled. While it is false, network errors
        /// outside the login screen are counted in _reconnectTimes instead of just showing a
        /// prompt. Nothing in this class sets it back to false.
        /// </summary>
        public static bool IsInitSuccess = false;
        /// <summary>
        /// 输出日志
        /// </summary>
        public bool isOpenLog = true;

        /// <summary>
        /// Holds the errorCode of the most recently dispatched reply. Every DispatchMessage call
        /// overwrites it, with zero on successful replies.
        /// </summary>
        public int errorCode = 0;
        public string PlayerId;

        /// <summary>
        /// Stops Init from running twice, and gates Update and DispatchMessage so no reply is
        /// processed before NetworkManager.Init has run.
        /// </summary>
        private bool isInit = false;

        //存放消息的字典--Reason--无参数--消息传递的值Key是传递过来的协议Type,绑定或者发送时确定
        private Dictionary<string, System.Action> msgHandleDic = new Dictionary<string, System.Action>();
        //存放消息的字典--Reason--有参数--消息传递的值Key是传递过来的协议Type,绑定或者发送时确定
        private Dictionary<string, System.Action<NewerRedCoinGCBase>> msgHandleDicPara = new Dictionary<string, System.Action<NewerRedCoinGCBase>>();

        //消息地址
        public string Url;
        /// <summary>
        /// Keeps the last login code passed to SendWeChatLogin, so the retry box opened by the
        /// error handler can resend the same request.
        /// </summary>
        public string code = "";
        /// <summary>
        /// Only ever incremented. Once it reaches 2, every later pre-login error outside the login
        /// screen opens the retry box again.
        /// </summary>
        private int _reconnectTimes = 0;
        /// <summary>
        /// Success callback from the latest SendVideo call. A newer call replaces it, and
        /// ReceiveVideoResult clears it after one use.
        /// </summary>
        private System.Action _videoAction;
        #region 消息初始化
        /// <summary>
        /// The first instance to wake claims Instance. Later instances return early and leave the
        /// static unchanged.
        /// </summary>
        private void Awake()
        {
            //赋值
            if (Instance != null) { return; }
            Instance = this;
        }

        /// <summary>
        /// Can be called repeatedly. Only the first call initializes NetworkManager and subscribes
        /// the error delegate, so the handler is never attached twice.
        /// </summary>
        public void Init()
        {
            if (isInit) return;
            //初始化
            print(UnityMainThreadDispatcher.Instance.name);
            NetworkManager.Init();
            isInit = true;

            // On any network error, the wait indicator and the raycast blocker are hidden first,
            // so the UI is not left locked. After login has succeeded, or while the login UI is
            // open, a failure prompt is shown. Otherwise the error only counts toward the retry
            // box.
            NetworkManager.errorHandlerAction += delegate
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;

                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                if (!IsInitSuccess
                    && !Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.Login))
                {
                    // Example: the first error makes _reconnectTimes 1 and shows nothing. The
                    // second makes it 2 and opens MessageBox1, whose confirm resends the stored
                    // code through SendWeChatLogin.
                    _reconnectTimes++;
                    if (_reconnectTimes >= 2)
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.MessageBox1,
                            ShowParams = new OpenMessageBoxCommand.CommandParam[] { new OpenMessageBoxCommand.CommandParam() { ConfirmAction = () => { SendWeChatLogin(code); } } }
                        });
                        return;
                    }
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("网络连接失败!");
                }

            };

            // Url is read from the app config after the error handler is attached, and only on the
            // first Init call.
            Url = ConfigManager.AppInfoConfig.ServerBaseURL;
        }
        #endregion

        #region 发送消息
        /// <summary>
        /// The code is stored before sending so the retry dialog can reuse it. The
        /// juniorWeixinLogin reply, on success, goes on to SendLoginMsg.
        /// </summary>
        public void SendWeChatLogin(string code)
        {
            this.code = code;
            // Every Send method in this class passes the same 5000 to SendMessage.
            new CGWeixinLogin(code).SendMessage(5000);
        }

        /// <summary>
        /// The juniorWeixinCash reply handler reads curTiXianTabType, curChargeID and
        /// curSelectIndex from the model to choose the report and the balance update. They must be
        /// set before this call.
        /// </summary>
        public void SendWeChatCash(int _chargeId)
        {
            new CGWeChatCash(_chargeId).SendMessage(5000);
        }

        /// <summary>
        /// Answered by a LOGIN reply, which rebuilds playerInfo, sets IsInitSuccess and calls
        /// GotoLogin.
        /// </summary>
        public void SendLoginMsg()
        {
            new CGPlayerLogin().SendMessage(5000);
        }
        /// <summary>
        /// Both sign requests use CGSevenDaySign: 1 here and 0 in SendSevenDaySign. Both replies
        /// arrive as SIGN, and the handler branches on the model's signState, not on this argument.
        /// </summary>
        public void SendTenDaySign()
        {
            new CGSevenDaySign(1).SendMessage(5000);
        }
        public void SendSevenDaySign()
        {
            new CGSevenDaySign(0).SendMessage(5000);
        }

        /// <summary>
        /// Called by the SIGN handler with the returned day count. The SIGN_REWARD reply overwrites
        /// redPackCoin and opens the reward view.
        /// </summary>
        public void SendSignReward(int _rewardId)
        {
            new CGSignReward(_rewardId).SendMessage(5000);
        }

        /// <summary>
        /// The UPGRADE reply raises grade by one locally instead of reading a grade from the reply.
        /// </summary>
        public void SendLevelUp()
        {
            new CGLevelUp().SendMessage(5000);
        }

        public void SendClientData(string _data)
        {
            new CGClientData(_data).SendMessage(5000);
        }

        /// <summary>
        /// The reply arrives as PAPER_MONEY_FREE and opens the GetPaperCoin view with the free
        /// amount.
        /// </summary>
        public void SendWalletFreeReward()
        {
            new CGWalletFreeReward().SendMessage(5000);
        }


        /// <summary>
        /// Stores successfunc and registers ReceiveVideoResult under VIDEO before sending, so the
        /// callback is in place when the reply is dispatched. Only a NORMAL video reply invokes the
        /// listener. For the other types the listener is removed, but _videoAction stays stored
        /// until another SendVideo replaces it.
        /// </summary>
        public void SendVideo(NewerRedCoinModel.VideoType _videoType, int _taskId = 0, System.Action successfunc = null)
        {
            _videoAction = successfunc;
            var cgv = new CGVideo(_videoType, _taskId);
            // AddListener overwrites any VIDEO entry left from an earlier call instead of stacking
            // callbacks.
            AddListener("VIDEO", ReceiveVideoResult);
            cgv.SendMessage(5000);
        }

        /// <summary>
        /// The TASK_WORK reply replaces the sorted task list and resets the model's online time.
        /// </summary>
        public void SendWork(int _taskId)
        {
            new CGStartWork(_taskId).SendMessage(5000);
        }

        /// <summary>
        /// The TASK_REWARD reply drives the reward effects with the difference between the new and
        /// old paperMoney.
        /// </summary>
        public void SendWorkOrPlanReward(int _taskId)
        {
            new CGWorkOrPlanReward(_taskId).SendMessage(5000);
        }
        /// <summary>
        /// The RED_PACK_COIN reply replaces redCoinRecrodArray and saves the model's base info.
        /// </summary>
        public void SendGetRedCoinWay(long _coin, string _reason)
        {
            new CGGetRedCoinWay(_coin, _reason).SendMessage(5000);
        }

        /// <summary>
        /// The RED_PACK_COIN_RECORD reply stores the records and then opens the RedPackRecord view.
        /// </summary>
        public void SendGetRedCoinRecord()
        {
            new CGGetRedCoinRecord().SendMessage(5000);
        }

        /// <summary>
        /// The USE_WELFARE reply only replaces and sorts the task list.
        /// </summary>
        public void SendUseBomb()
        {
            new CGUseBomb().SendMessage(5000);
        }

        /// <summary>
        /// Also sent after a successful tab-2 cash-out, so that balance is refreshed from the
        /// LEGAL_MONEY reply instead of being adjusted locally.
        /// </summary>
        public void SendLegalMoney()
        {
            new CGLegalMoney().SendMessage(5000);
        }
        #endregion

        /// <summary>
        /// 防止1.我在完成任务后没有移除监听  2.走的是客户端本地刷新任务界面逻辑
        /// </summary>
        private void ReceiveVideoResult()
        {
            // Runs through the no-argument listener table. Clearing the field afterwards makes a
            // SendVideo callback fire at most once.
            _videoAction?.Invoke();
            _videoAction = null;
        }
        #region 接收消息

        /// <summary>
        /// Handles at most one buffered reply per frame, so a burst of replies is spread over
        /// several frames in the order GetBufferedMessage returns them.
        /// </summary>
        private void Update()
        {
            if (!isInit)
            {
                return;
            }

            if (!NetworkManager.HasBufferedMessage())
            {
                return;
            }

            Message msg = NetworkManager.GetBufferedMessage();
            // Any reply, error replies included, hides the wait indicator and the raycast blocker
            // before dispatch.
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
            Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
            // This decode is used only for the log line. DispatchMessage decodes the payload again
            // on its own.
            string str = Encoding.Default.GetString(msg.Payload);
            if (isOpenLog)
            {
                // The juniorWeixinLogin body is logged as *** because that reply carries the
                // access_token and openid the login handler stores. Other bodies are logged in
                // full through LogError while isOpenLog is on.
                LogManager.LogError("收到服务器消息->" + msg.Type, msg.Type == "juniorWeixinLogin" ? "***" : str);
            }


            DispatchMessage(msg);
        }

        /// <summary>
        /// Public, so replies can be fed in without Update. It repeats the isInit check for that
        /// reason.
        /// </summary>
        public void DispatchMessage(Message message)
        {
            if (!isInit)
            {
                return;
            }

            string str = Encoding.Default.GetString(message.Payload);
            // This first parse only reads errorCode. JsonUtility ignores fields the base type
            // lacks, so the same string is parsed again below into the concrete reply type.
            NewerRedCoinGCBase b = JsonUtility.FromJson<NewerRedCoinGCBase>(str);
            errorCode = b.errorCode;
            // A non-zero code stops dispatch. No handler runs, and HandleError clears the
            // no-argument listeners, which also drops the VIDEO callback registered by SendVideo.
            if (errorCode != 0)
            {
                HandleError(errorCode);
                return;
            }

            // A type without a case here is parsed only for errorCode and then dropped with no
            // handler.
            switch (message.Type)
            {
                case "LOGIN"://登录
                    GCBallLogin gcPlayerInfo = JsonUtility.FromJson<GCBallLogin>(str);
                    HandleMessage(gcPlayerInfo);
                    break;

                case "juniorWeixinLogin"://微信登录
                    GCWeixinLogin gcWeChat = JsonUtility.FromJson<GCWeixinLogin>(str);
                    HandleMessage(gcWeChat);
                    break;

                case "juniorWeixinCash"://微信提现
                    GCWeChatCash gcWeChatCash = JsonUtility.FromJson<GCWeChatCash>(str);
                    HandleMessage(gcWeChatCash);
                    break;

                case "SIGN"://每日签到
                    GCSevenDaySign gcSevenDaySign = JsonUtility.FromJson<GCSevenDaySign>(str);
                    HandleMessage(gcSevenDaySign);
                    break;

                case "SIGN_REWARD"://签到奖励发放
                    GCSignReward gcSignReward = JsonUtility.FromJson<GCSignReward>(str);
                    HandleMessage(gcSignReward);
                    break;

                case "PAPER_MONEY_FREE"://钱包自由领钱
                    GCWalletFreeReward gCWalletFreeReward = JsonUtility.FromJson<GCWalletFreeReward>(str);
                    HandleMessage(gCWalletFreeReward);
                    break;

                case "VIDEO"://请求视频后的回执
                    GCVideo gCVideo = JsonUtility.FromJson<GCVideo>(str);
                    HandleMessage(gCVideo);
                    break;

                case "TASK_WORK"://开始打工或者完成计划
                    GCWork gCWork = JsonUtility.FromJson<GCWork>(str);
                    HandleMessage(gCWork);
                    break;

                case "TASK_REWARD"://计划领钱
                    GCWorkOrPlanReward gCWorkOrPlanReward = JsonUtility.FromJson<GCWorkOrPlanReward>(str);
                    HandleMessage(gCWorkOrPlanReward);
                    break;

                case "RED_PACK_COIN"://请求领取红包红包时返回的消息
                    GCGetRedCoinWay gCGetRedCoinWay = JsonUtility.FromJson<GCGetRedCoinWay>(str);
                    HandleMessage(gCGetRedCoinWay);
                    break;

                case "RED_PACK_COIN_RECORD"://请求红包领取记录
                    GCGetRedCoinRecord gCGetRedCoinRecord = JsonUtility.FromJson<GCGetRedCoinRecord>(str);
                    HandleMessage(gCGetRedCoinRecord);
                    break;

                case "USE_WELFARE"://使用炸弹时的消息
                    GCUseBomb gcUseBomb = JsonUtility.FromJson<GCUseBomb>(str);
                    HandleMessage(gcUseBomb);
                    break;

                case "UPGRADE"://升级时的消息
                    GCLevelUp gcLevelUp = JsonUtility.FromJson<GCLevelUp>(str);
                    HandleMessage(gcLevelUp);
                    break;

                case "LEGAL_MONEY":
                    GCLegalMoney gcLegalMoney = JsonUtility.FromJson<GCLegalMoney>(str);
                    HandleMessage(gcLegalMoney);
                    break;
            }
        }

        #region  消息处理
        /// <summary>
        /// 微信登录
        /// </summary>
        /// <param name="gcWeChat"></param>
        private void HandleMessage(GCWeixinLogin gcWeChat)
        {
            // Identity is saved and the game login sent only when both success and
            // userInfoReqSuccess are true. Each failure shows its own prompt and sends nothing
            // further.
            if (gcWeChat.success)
            {
                if (gcWeChat.userInfoReqSuccess)
                {
                    //保存到文件
                    Singleton<NewerRedCoinModel>.Instance.SetOpenId(gcWeChat.openid);
                    Singleton<NewerRedCoinModel>.Instance.SetAccessToken(gcWeChat.access_token);
                    Singleton<NewerRedCoinModel>.Instance.SetAvatar(gcWeChat.avatar);
                    Singleton<NewerRedCoinModel>.Instance.SetNickName(gcWeChat.nickName);
                    Singleton<NewerRedCoinModel>.Instance.SetPlayerID(gcWeChat.playerId);
                    // Sent only after all five identity values are in the model, so the LOGIN
                    // exchange follows this reply.
                    SendLoginMsg();
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("用户信息获取失败");
                }
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("微信登录失败");
            }
        }

        /// <summary>
        /// 微信提现
        /// </summary>
        /// <param name="gcWeChatCash"></param>
        private void HandleMessage(GCWeChatCash gcWeChatCash)
        {
            // A reply with permit false is under review and only reported. With permit true it
            // splits on success. In each branch curTiXianTabType picks the report prefix: 1 uses
            // REDMONEY, 2 uses LINGHUAQIAN, and any other value uses PIGGY_BANK.
            if (!gcWeChatCash.permit)
            {
                //审核中
                if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                {
                    // The report text is the CashOutType prefix joined directly with
                    // platformMoney, with no separator.
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString()); //红包提现审核中 
                }
                else if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                {
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString()); //零花钱提现审核中
                }
                else
                {
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString()); //存钱罐提现审核中
                }

                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在审核中");//审核中
            }
            else
            {
                if (gcWeChatCash.success)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现成功");
                    if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                    {
                        AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString()); //红包提现成功
                        // For tab 1, curChargeID is recorded in paymentList, and the balance is
                        // cut locally using the table row at curSelectIndex. The row's money is
                        // scaled by 10000, so money 0.5 removes 5000 from redPackCoin.
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Add(Singleton<NewerRedCoinModel>.Instance.curChargeID);
                        var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin -= (long)(tableData.money * 10000f);
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab1Signal.Dispatch();
                    }
                    else if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                    {
                        AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString()); //零花钱提现成功
                        // Tab 2 does not change any local balance. It asks the server again, and
                        // the LEGAL_MONEY reply updates LingHuaMoney.
                        SendLegalMoney();
                    }
                    else
                    {
                        //存钱罐提现成功
                        if (Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType == 1)
                        {
                            AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString()); //存钱罐提现成功
                            Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Add(1);
                        }
                        Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType = 0;
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    }
                    // After any successful cash-out, the main red-packet money display and the
                    // cash-out red dot are refreshed from the current redPackCoin.
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.Dispatch();
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现失败");
                    if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                    {
                        AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString()); //红包提现失败
                    }
                    else if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                    {
                        AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString()); //零花钱提现失败
                    }
                    else
                    {
                        AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString()); //存钱罐提现失败
                    }
                }
            }
        }

        /// <summary>
        /// 登陆成功获取数据
        /// </summary>
        /// <param name="gcPlayerInfo"></param>
        private void HandleMessage(GCBallLogin gcPlayerInfo)
        {
            // playerInfo is replaced by a new object whose fields are assigned from the reply, so
            // anything set only on the previous object is lost.
            Singleton<NewerRedCoinModel>.Instance.playerInfo = new BallPlayerInfo()
            {
                createTime = gcPlayerInfo.createTime,
                serverTime = gcPlayerInfo.serverTime,
                taskList = gcPlayerInfo.taskList,
                intData = gcPlayerInfo.intData,
                intListData = gcPlayerInfo.intListData,
                longData = gcPlayerInfo.longData,
                stringData = gcPlayerInfo.stringData,
                timeData = gcPlayerInfo.timeData,
                intKeyValueListData = gcPlayerInfo.intKeyValueListData,
                data = gcPlayerInfo.data
            };
            // Each handler here that replaces taskList sorts it right away, so views always see
            // the sorted order.
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            ManagerMediator.SystemTimeManager.ServerTime = gcPlayerInfo.serverTime;
            // Set after the model is filled. From here on, network errors show a prompt instead of
            // counting toward the retry box.
            IsInitSuccess = true;


            // When clientData is null, both the free and the video counts keep whatever values the
            // model already held.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData != null)
            {
                // If lastRecFreeRedTime is not today, the free count resets to 5. Otherwise the
                // saved freeRedCoinNum carries over. The video count always comes from the saved
                // data.
                if (!ManagerMediator.SystemTimeManager.IsToday(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.lastRecFreeRedTime))
                {
                    Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(5);
                }
                else
                {
                    Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.freeRedCoinNum);
                }
                Singleton<NewerRedCoinModel>.Instance.SetVideoRecRedNum(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.videoRedCoinNum);

            }

            // Runs last, so GotoLogin sees a fully populated model and the server time already
            // set.
            Singleton<LoginModel>.Instance.GotoLogin();
        }

        /// <summary>
        /// 七天红包签到消息处理
        /// </summary>
        /// <param name="gcSevenDaySign"></param>
        private void HandleMessage(GCSevenDaySign gcSevenDaySign)
        {
            // signState 7 selects the red-coin track: it stores days and status 1, then asks for
            // the reward, and the SIGN_REWARD reply shows the popup. Any other state updates the
            // cash sign fields and shows a prompt without a reward request.
            if (Singleton<NewerRedCoinModel>.Instance.signState == 7)
            {
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays = gcSevenDaySign.signDays;
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignStatus = 1;
                SendSignReward(gcSevenDaySign.signDays);
            }
            else
            {
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.cashSignDays = gcSevenDaySign.signDays;
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.cashSignStatus = 1;
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTenSignSignal.Dispatch();
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("签到成功");
            }
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.Dispatch();
        }

        /// <summary>
        /// 七天红包签到成功返回消息处理
        /// </summary>
        /// <param name="gcSignReward"></param>
        private void HandleMessage(GCSignReward gcSignReward)
        {
            // redPackCoin is taken as the server's total, not added to. The reward view receives
            // the reward cast to int and false.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin = gcSignReward.redPackCoin;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[] { (int)gcSignReward.reward, false },
            });
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSevenSignSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
        }

        /// <summary>
        /// 钱包自由领钱
        /// </summary>
        /// <param name="gCWalletFreeReward"></param>
        private void HandleMessage(GCWalletFreeReward gCWalletFreeReward)
        {
            // The four wallet fields are copied from the reply as they are before the popup opens.
            // The popup gets the free amount and the PAPER_MONEY_FREE_VIDEO type.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCWalletFreeReward.paperMoneyLevel;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCWalletFreeReward.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyFreeCount = gCWalletFreeReward.paperMoneyFreeCount;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.timeData.paperMoneyFreeTime = gCWalletFreeReward.paperMoneyFreeTime;

            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetPaperCoin,
                ShowParams = new object[] { (int)gCWalletFreeReward.paperMoneyFree, NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO },//视频标记，播放视频之前纪录，时机并单对，只需要执丕
            });

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
        }

        /// <summary>
        /// 获取视频奖励返回消息的处理
        /// </summary>
        /// <param name="gCVideo"></param>
        private void HandleMessage(GCVideo gCVideo)
        {
            // videoCount is updated for every video type. TASK and PAPER_MONEY_VIDEO also copy
            // level, money, video count and the task list. PAPER_MONEY_FREE_VIDEO leaves the task
            // list alone. NORMAL changes only videoCount.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.videoCount = gCVideo.videoCount;

            switch (gCVideo.type)
            {
                case NewerRedCoinModel.VideoType.TASK:
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                    Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();

                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();

                    // TASK replies fire both reward effects with a fixed 1500, unlike TASK_REWARD
                    // replies, which pass the computed money change.
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch(1500);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch(1500);
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                    {
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                        Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);

                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    }
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
                    break;
                case NewerRedCoinModel.VideoType.NORMAL:
                    // With a non-null reply, InvokeListener tries the parameterized table first.
                    // ReceiveVideoResult sits in the no-argument table, so it runs through the
                    // fallback branch.
                    InvokeListener<NewerRedCoinGCBase>("VIDEO", gCVideo);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    break;
            }

            // The wallet red dot refreshes, and the VIDEO listener is removed after every video
            // reply of any type, so a registered callback cannot run on a later reply.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            RemoveListener("VIDEO");
        }

        /// <summary>
        /// 任务信息返回时的处理
        /// </summary>
        /// <param name="gCWork"></param>
        private void HandleMessage(GCWork gCWork)
        {
            if (gCWork.errorCode == 1)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
                return;
            }
            // On success, the task list is replaced and sorted, and the model's online time is
            // reset before the work view refreshes.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCWork.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            Singleton<NewerRedCoinModel>.Instance.ReSetOnlineTime();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
        }

        /// <summary>
        /// 任务完成领钱
        /// </summary>
        /// <param name="gCWorkOrPlanReward"></param>
        private void HandleMessage(GCWorkOrPlanReward gCWorkOrPlanReward)
        {
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCWorkOrPlanReward.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            // changeNum must be computed before paperMoney is overwritten. Example: an old value
            // of 1200 and a reply of 1500 give 300. That value is cast to int for both reward
            // effects.
            long changeNum = gCWorkOrPlanReward.paperMoney - Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCWorkOrPlanReward.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCWorkOrPlanReward.paperMoneyLevel;

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch((int)changeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch((int)changeNum);
        }


        /// <summary>
        /// 请求领取红包时的消息
        /// </summary>
        /// <param name="gCGetRedCoinWay"></param>
        private void HandleMessage(GCGetRedCoinWay gCGetRedCoinWay)
        {
            // The record array is replaced first, then SaveBaseInfo stores the model's base info.
            Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray = gCGetRedCoinWay.redPackCoinRecord;
            Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
        }

        /// <summary>
        /// 请求领取红包记录时的消息
        /// </summary>
        /// <param name="gCGetRedCoinRecord"></param>
        private void HandleMessage(GCGetRedCoinRecord gCGetRedCoinRecord)
        {
            // The records are stored before the view opens, so RedPackRecord shows the new list.
            Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray = gCGetRedCoinRecord.redPackCoinRecord;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.RedPackRecord,
            });
        }

        /// <summary>
        /// 使用炸弹时的回执
        /// </summary>
        /// <param name="gcUseBomb"></param>
        private void HandleMessage(GCUseBomb gcUseBomb)
        {
            // Only the task list changes here. No view refresh signal is dispatched after a bomb
            // reply.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gcUseBomb.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
        }

        /// <summary>
        /// 升级
        /// </summary>
        private void HandleMessage(GCLevelUp gcLevelUp)
        {
            // grade rises by exactly one per UPGRADE reply, whatever the reply holds. The
            // GetRedCoin view then opens with 10000 and 4.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.grade++;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gcLevelUp.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { 10000, 4 },//视频标记，播放视频之前纪录，时机并单对，只需要执丕
            });
        }

        private void HandleMessage(GCLegalMoney gcLegalMoney)
        {
            // The reply value is divided by 100.0f into a float. For example, 1234 becomes about
            // 12.34, and the tab-2 view then refreshes.
            Singleton<NewerRedCoinModel>.Instance.LingHuaMoney = gcLegalMoney.legalMoney / 100.0f;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab2Signal.Dispatch();
        }

        #endregion

        /// <summary>
        /// 错误处理
        /// </summary>
        /// <param name="errorCode"></param>
        private void HandleError(int errorCode)
        {
            // Only the no-argument listener table is cleared. msgHandleDicPara keeps its entries.
            ClearListener();

            // The prompt text is looked up by error code in the wrong-text table. A code with no
            // row shows "not exist code:" followed by the number.
            TableTemplateWrongTextDict str = ManagerMediator.DataManager.GetTableData<TableTemplateWrongTextDict>(errorCode);

            if (str == null)
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("not exist code:" + errorCode);
            else
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(str.Content);
        }
        #endregion

        #region 我封装的监听机制  对于发送协议返回响应协议添加回调
        /// <summary>
        /// 无参版添加监听
        /// </summary>
        /// <param name="msgPath">What message path</param>
        /// <param name="action">What action you want invoke</param>
        public void AddListener(string msgPath, System.Action action)
        {
            // A path holds one action at a time. Adding to an existing path replaces the old
            // action instead of combining them.
            if (!msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Add(msgPath, action);
            }
            else
            {
                msgHandleDic[msgPath] = action;
            }
        }
        /// <summary>
        /// 移除某个特定监听  不传参数的
        /// </summary>
        /// <param name="msgPath"></param>
        public void RemoveListener(string msgPath)
        {
            // Removing a path that is not registered does nothing.
            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Remove(msgPath);
            }
        }
        /// <summary>
        /// 有参版调用监听
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="msgPath"></param>
        /// <param name="cgBase"></param>
        public void InvokeListener<T>(string msgPath, NewerRedCoinGCBase cgBase = null) where T : NewerRedCoinGCBase
        {
            // The parameterized table is used only when it has the path and cgBase is non-null.
            // The cast to T throws InvalidCastException if the reply is not a T. Otherwise the
            // no-argument action for the path runs, if one is registered.
            if (msgHandleDicPara.ContainsKey(msgPath) && cgBase != null)
            {
                msgHandleDicPara[msgPath].Invoke((T)cgBase);
            }
            else if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic[msgPath]?.Invoke();
            }
        }
        /// <summary>
        /// 无参版调用监听  方便调用
        /// </summary>
        /// <param name="msgPath"></param>
        private void InvokeListener(string msgPath)
        {
            // A registered null action is skipped by the null-conditional call.
            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic[msgPath]?.Invoke();
            }
        }

        private void ClearListener()
        {
            // Called from HandleError, so every pending no-argument callback is dropped on a
            // server error.
            msgHandleDic.Clear();
        }
        #endregion  

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStamp()
        {
            // Milliseconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional
            // milliseconds to the nearest whole number instead of truncating them.
            return System.Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }
        /// <summary>
        /// md5
        /// </summary>
        /// <param name="_str"></param>
        /// <returns></returns>
        public static string GetMd5Sign(string _str)
        {
            string token = _str;
            StringBuilder stringBuilder = new StringBuilder();
            // The string is hashed as UTF-8 bytes. Each of the 16 MD5 bytes is written as two
            // lowercase hex digits, giving 32 characters; for example, byte 0x0A becomes "0a".
            byte[] flagHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(token));
            for (int i = 0; i < flagHash.Length; i++)
            {
                stringBuilder.Append(flagHash[i].ToString("x2"));
            }
            return stringBuilder.ToString();
        }

    }
}
