/*
 * Runs an in-game red packet (cash reward) flow: it asks a server whether a packet is available,
 * lets the player open it, shows the running balance and takes a withdrawal request. Requests are
 * small nested message classes that are signed with an MD5 hash and posted through NetworkManager.
 * Replies are buffered there and read back one per frame in Update, which updates the balance, the
 * flags and the popups. Init must run before anything else, because Update, CheckRedPacket and
 * RefreshState all do nothing until isInit is set. Popups open and close through one shared scale
 * tween helper and a shared mask.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using com.bribevex.SDK.Http;
using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine.UI;
using com.bribevex.nativecode;
using System.Security.Cryptography;

using DG.Tweening;
using Object = UnityEngine.Object;
using com.bribevex.Context.Game.Idiom;
using SevenZip;
using com.bribevex.ChannelSDK;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Scene singleton that holds every popup reference, the balance and the request timers.
    /// Instance is assigned in Awake, and the nested message classes read the url, the log flag and
    /// the player id from it.
    /// </summary>
    public class RedPacketManager : MonoBehaviour
    {
        public static RedPacketManager Instance;
        public static bool IsInitSuccess = false;

        /// <summary>
        /// Sent to the server as the redPackStrategy field of every random-packet request.
        /// </summary>
        string fakerPackName;

        /// <summary>
        /// Falls back to the app's bundle identifier the first time it is read while nothing is
        /// set, and caches that value. Setting an empty or null name later makes the next read take
        /// the identifier again.
        /// </summary>
        public string GetFakerPackName()
        {
            if (string.IsNullOrEmpty(fakerPackName))
            {
                fakerPackName = Application.identifier;
            }
            return fakerPackName;
        }

        public void SetFakerPackName(string name)
        {
            fakerPackName = name;
        }

        #region 领取红包

        [SerializeField]
        public GameObject getAD;
        [SerializeField]
        Button getAdButton;

        [SerializeField]
        GameObject getCash;
        [SerializeField]
        Button getCashButton;

        [SerializeField]
        GameObject mask;

        [SerializeField]
        GameObject waitOpen;
        [SerializeField]
        Button waitOpenClickButton;
        [SerializeField]
        Button waitOpenCloseButton;
        [SerializeField]
        Text getRedPacketTip1;
        [SerializeField]
        Text getRedPacketTip2;

        [SerializeField]
        GameObject haveOpen;
        [SerializeField]
        Button haveOpenCloseButton;
        [SerializeField]
        Button getCashRecordButton;
        [SerializeField]
        GameObject CashRecordShenHeZhong;

        [SerializeField]
        Button haveOpenGetCashButton;

        [SerializeField]
        GameObject haveOne;
        [SerializeField]
        GameObject cashTips;
        [SerializeField]
        Text currRedNum;
        [SerializeField]
        public Text cashNum;
        [SerializeField]
        Text waitOpenDesc;
        [SerializeField]
        Text allRedNum;
        [SerializeField]
        GameObject cashRecordBtn;

        /// <summary>
        /// Child "Icon" of getAD, found in Awake; getADAnim rotates this object.
        /// </summary>
        private GameObject getADIcon;

        private Sequence haveOneAnim;
        private Sequence getADAnim;


        [SerializeField]
        GameObject RedEnvelope;
        
        /// <summary>
        /// Counts failed network calls made before the first redPackInfo reply. It is never reset,
        /// so every failure from the second one on shows the retry message box.
        /// </summary>
        int _reconnectTimes = 0;
        public void IsOpenLog(bool state)
        {
            isOpenLog = state;
        }
        
        #endregion

        #region 填写信息

        [SerializeField]
        GameObject fillInfo;
        [SerializeField]
        Button subFillInfoButton;
        [SerializeField]
        Button closeFillInfoButton;
        [SerializeField]
        InputField nameInput;
        [SerializeField]
        InputField acountInput;
        [SerializeField]
        InputField phoneInput;

        [SerializeField]
        GameObject SubInfo;
        [SerializeField]
        Button closeSubInfoButton;
        [SerializeField]
        Text acountText;
        [SerializeField]
        Text idText;

        [SerializeField]
        GameObject cashRecord;
        [SerializeField]
        private Button closeCashRecordButton;
        [SerializeField]
        private Text[] cashMaxNumTexts;
        [SerializeField]
        Text recordID;
        [SerializeField]
        Text recordDate;
        [SerializeField]
        Text recordCashNum;
        [SerializeField]
        Button closeCashTipsButton;
        [SerializeField]
        GameObject adBgImage;
        
        #endregion
        /// <summary>
        /// First child of cashTips. This is the panel that actually scales in and out, while
        /// cashTips itself is only switched on and off.
        /// </summary>
        private Transform cashTipsObj;  
        
        private const float animEuler = 30;
        private const float animTime = 0.05f;

        /// <summary>
        /// Time of the last random-packet request. CheckRedPacket compares it against
        /// currRedPacketInterval; the default DateTime.MinValue lets the first check send a request
        /// at once.
        /// </summary>
        private DateTime LastCashADTime;

        private bool isInit;

        public string url;
        public bool isOpenLog = false;
       
        /// <summary>
        /// Set when a gain request is sent, and compared with lastReceiveRedTime in WaitOpenHandler
        /// to tell whether a gain reply is still outstanding.
        /// </summary>
        private DateTime lastQequestRedTime;
        private DateTime lastReceiveRedTime;

        private DeviceInfo deviceInfo;
        /// <summary>
        /// Throttle in seconds between random-packet requests. It becomes successRedPacketInterval
        /// after a packet is found and failedRedPacketInterval after a miss or after the info
        /// reply, and it starts at 0.
        /// </summary>
        private float currRedPacketInterval;
        private float successRedPacketInterval;
        private float failedRedPacketInterval;

        /// <summary>
        /// Minimum balance in yuan for a withdrawal. OpenCashTips uses it when called with 0, and
        /// SetMaxCashLimit changes it.
        /// </summary>
        private int canGetCashLimit = 30;

        /// <summary>
        /// Latest withdrawal record from the server, filled by the redPackDrawRecord reply. While
        /// it is null the record button stays hidden and OpenCashRecord does nothing.
        /// </summary>
        private CashRecord lastCashRecord;
        /// <summary>
        /// Balance in yuan; the server sends cents and each reply divides by 100.
        /// </summary>
        public float playerMoney = 0;

        public bool isHaveRedCash = false;
        public bool isHaveDrawRecord = false;

        private bool isDrawCashView;

        /// <summary>
        /// One handler per message type, checked only for the redPackDraw reply in Update.
        /// AddListener overwrites any earlier handler for the same type.
        /// </summary>
        private Dictionary<string, Action<GCBase>> msgHandleDic = new Dictionary<string, Action<GCBase>>();

        private RedPacketListener redPacketListener;

        /// <summary>
        /// Guards the open button against repeated taps until a gain reply arrives, or until 15000
        /// ServerTime units have passed since IdiomModel's LastClickRedOpenTime.
        /// </summary>
        public bool IsClickOpen = false;
        float waitOpenTriggerInterval = 30;
        /// <summary>
        /// Time the wait-open prompt was last triggered. While a packet exists, CheckRedPacket
        /// re-triggers it only after waitOpenTriggerInterval seconds.
        /// </summary>
        private DateTime currRedTriggerTimer;

        /// <summary>
        /// One-shot callback, run by CloseRedEnvelope and then cleared, so it fires once per
        /// assignment.
        /// </summary>
        public Action CloseRedEnvelopeAction;

        bool isHaveOneAnimHavePlay;

        /// <summary>
        /// Blocks a second withdrawal submit while one is in flight. ReceiveSubResult clears it,
        /// and so does the network error handler.
        /// </summary>
        bool isHaveSub;

        /// <summary>
        /// Runs only once; later calls return at the first check. It stores the two throttle
        /// intervals, starts NetworkManager, hooks the error handler and the redPackDraw handler,
        /// then sends the first redPackInfo request. That reply sets IsInitSuccess and the player
        /// id.
        /// </summary>
        public void Init(RedPacketListener listener = null, float _successRedPacketInterval = 50, float _failedRedPacketInterval = 30)
        {
            LogManager.LogWarning("init red isInit", isInit);
            if (isInit)
            {
                return;
            }
            LogManager.Log(" _successRedPacketInterval  time->" + _successRedPacketInterval);
            successRedPacketInterval = _successRedPacketInterval;
            failedRedPacketInterval = _failedRedPacketInterval;
            redPacketListener = listener;
            // Reading Instance.name touches the main-thread dispatcher before the network starts.
            print(UnityMainThreadDispatcher.Instance.name);
            NetworkManager.Init();
            isInit = true;

            // On a network error it hides the wait overlay and releases the submit guard. Before
            // init has succeeded, the first failure resends the info request at once, and later
            // failures show a message box whose confirm button resends it. After init, a failure
            // only shows a prompt.
            NetworkManager.errorHandlerAction += () =>
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                if (isHaveSub)
                {
                    isHaveSub = false;
                }
                if (!IsInitSuccess)
                {
                    _reconnectTimes++;
                    if(_reconnectTimes >= 2)
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.MessageBox1,
                            ShowParams = new OpenMessageBoxCommand.CommandParam[]{
                                new OpenMessageBoxCommand.CommandParam{
                                    ConfirmAction = ()=>
                                    {
                                        SendGetRedPackInfoMsg();
                                    }
                                }
                            }
                        });
                        return;
                    }
                    SendGetRedPackInfoMsg();
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("网络连接失败!");
                }
            };
            AddListener("redPackDraw", ReceiveSubResult);

            // Base URL used by CGBase.SendMessage; the nested messages append
            // "redPack.htm?action=" and their path to it.
            url = ConfigManager.AppInfoConfig.ServerBaseURL;

            SendGetRedPackInfoMsg();
        }

        /// <summary>
        /// Meant to be polled. If a packet is already waiting, it replays the alert and refreshes
        /// the buttons at most once per waitOpenTriggerInterval seconds (30 by default). Otherwise
        /// it sends a random-packet request once currRedPacketInterval seconds have passed since
        /// the last one. For example, after a miss with the default 30-second failed interval, a
        /// check 20 seconds later returns early.
        /// </summary>
        public void CheckRedPacket()
        {
            if (!isInit)
            {
                return;
            }
            if (isOpenLog)
            {
                Debug.Log("CheckRedEnvelope");
            }
            if (isHaveRedCash)
            {
                Debug.Log("isHaveRedCash");
                if ((DateTime.Now - currRedTriggerTimer).TotalSeconds > waitOpenTriggerInterval)
                {
                    Singleton<IdiomModel>.Instance.PlayHongBaoLaiLe();
                    GetADHandler(false);
                    currRedTriggerTimer = DateTime.Now;
                }
            }
            else
            {
                Debug.Log("is not HaveRedCash");
                if ((DateTime.Now - LastCashADTime).TotalSeconds < currRedPacketInterval)
                {
                    return;
                }
                // The trigger timer is restarted here too, so if the reply reports a packet, the
                // re-trigger branch waits a full interval before alerting again.
                currRedTriggerTimer = DateTime.Now;
                LastCashADTime = DateTime.Now;
                RequestAD();
            }
        }

        /// <summary>
        /// The player counts as registered with the server once playerId is non-empty. It is set by
        /// the redPackInfo reply and by CGRedPackInfo's constructor.
        /// </summary>
        private bool isConnectServer()
        {
            return !string.IsNullOrEmpty(playerId);
        }

        public static string playerId = "";

        public void SetWaitOpenTriggerInterval(float _waitOpenTriggerInterval)
        {
            waitOpenTriggerInterval = _waitOpenTriggerInterval;
        }

        /// <summary>
        /// Expects at least three bound texts, for the threshold label, the amount label and the
        /// tip. With fewer it logs an error after the limit has already been stored.
        /// </summary>
        public void SetMaxCashLimit(int num)
        {
            canGetCashLimit = num;
            if(cashMaxNumTexts.Length < 3)
            {
                Debug.LogError("Prefab未绑定");
                return;
            }
            cashMaxNumTexts[0].text = $"满{num}元可以提现";
            cashMaxNumTexts[1].text = $"提现金额：{num}元";
            cashMaxNumTexts[2].text = $"红包金额达到{num}.00元方可提现";
        }

        /// <summary>
        /// Only getRedPacketTip1 is checked for binding; both tips receive the same text.
        /// </summary>
        public void SetGetRedPacketTips(string desc)
        {
            if(getRedPacketTip1 == null)
            {
                Debug.LogError("Prefab未绑定");
                return;
            }
            getRedPacketTip1.text = desc;
            getRedPacketTip2.text = desc;
        }

        #region 红包网络请求
        
        private void SendGetRedPackInfoMsg()
        {
            CGRedPackInfo redPackInfo = new CGRedPackInfo();
            redPackInfo.SendMessage();
        }

        /// <summary>
        /// Hides the server-wait overlay when the gain comes from the turntable or sign-in flows,
        /// then sends the gain request. The request time lets WaitOpenHandler see that a reply is
        /// pending.
        /// </summary>
        public void OpenRedPacket()
        {
            if (Singleton<IdiomModel>.Instance.IsTurnGetRed || Singleton<IdiomModel>.Instance.IsQianDaoGetRed)
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
            }
            CGRedPackGain redPackGain = new CGRedPackGain();
            redPackGain.SendMessage();
            lastQequestRedTime = DateTime.Now;
        }

        /// <summary>
        /// Takes at most one buffered reply per frame, so several replies queued together are
        /// handled over several frames. The payload is decoded with Encoding.Default and parsed
        /// with JsonUtility according to its type. Types not handled here go to MessageManager.
        /// </summary>
        private void Update()
        {
            if (!isInit)
            {
                return;
            }

            if (!NetworkManager.HasBufferedMessage()) return;

            Message message = NetworkManager.GetBufferedMessage();

            var temp = Encoding.Default.GetString(message.Payload);

            if (isOpenLog)
            {
                Debug.Log("收到服务器消息->" + message.Type);
                Debug.Log("收到服务器消息->" + temp);
            }

            if (message.Type == "redPackInfo")
            {
                // Info reply: stores the player id and the balance, saves the id under "PlayerId",
                // asks for the latest withdrawal record, then tells the listener that init
                // succeeded. Amounts come in cents, so a redPackTotal of 2550 gives 25.5.
                var db = JsonUtility.FromJson<GCRedPackInfo>(temp);
                IsInitSuccess = true;

                isHaveRedCash = db.redPackExist;
                // The first random request after init follows CheckRedPacket's timer from this
                // interval. LastCashADTime is still unset, so that request can go out on the first
                // check.
                currRedPacketInterval = failedRedPacketInterval;
                SetPlayerMoney(db.redPackTotal / 100f);
                playerId = db.id;
                if (isOpenLog)
                {
                    Debug.Log("用户ID:"+playerId);
                }
                PlayerPrefs.SetString("PlayerId",playerId.ToString());
                RequestCashRecord(false);
                RefreshState();
                if(redPacketListener != null)
                {
                    redPacketListener.onInitSuccess();
                }
            }
            else if (message.Type == "redPackRand")
            {
                // Random reply: a hit plays the alert, refreshes the buttons and lengthens the
                // throttle to the success interval; a miss uses the failed interval.
                var db = JsonUtility.FromJson<GCRedPackRand>(temp);
                isHaveRedCash = db.redPackExist;

                if (db.redPackExist)
                {
                    currRedPacketInterval = successRedPacketInterval;
                    Singleton<IdiomModel>.Instance.PlayHongBaoLaiLe();
                    ShowWaitOpen();
                }
                else
                {
                    currRedPacketInterval = failedRedPacketInterval;
                }

            }
            else if (message.Type == "redPackGain")
            {
                // Gain reply: marks the reply time, which ends the pending state that
                // WaitOpenHandler checks, and releases the tap guard. A turntable gain goes only
                // to the lottery signal, without updating the balance or the popup. The dispatch
                // path also reports the raw cent amount.
                var db = JsonUtility.FromJson<GCRedPackGain>(temp);
                isHaveRedCash = db.redPackExist;
                lastReceiveRedTime = DateTime.Now;
                IsClickOpen = false;
                if (Singleton<IdiomModel>.Instance.IsTurnGetRed)
                {
                    Singleton<IdiomSignalManager>.Instance.ViewSignalManager.TurnStartLotterySignal.Dispatch(db.amount / 100f, db.redPackTotal / 100f);
                }
                else
                if (Singleton<IdiomModel>.Instance.IsRedDispatch)
                {
                    Singleton<IdiomModel>.Instance.IsRedDispatch = false;
                    SetPlayerMoney(db.redPackTotal / 100f);
                    ShowHaveOpen(db.amount / 100f);
                    Singleton<IdiomSignalManager>.Instance.ViewSignalManager.RedDispatchGetRedpacketSignal.Dispatch(db.amount);
                }
                else
                {
                    SetPlayerMoney(db.redPackTotal / 100f);
                    ShowHaveOpen(db.amount / 100f);
                }
            }
            else if (message.Type == "redPackDraw")
            {
                // The balance is updated before the handler runs, so ReceiveSubResult already sees
                // the new playerMoney.
                var db = JsonUtility.FromJson<GCRedPackDraw>(temp);
                SetPlayerMoney(db.redPackTotal / 100f);
                if (msgHandleDic.ContainsKey(message.Type))
                {
                    msgHandleDic[message.Type].Invoke(db);
                    return;
                }
            }
            else
            if (message.Type == "redPackDrawRecord")
            {
                // Record reply. With a record, it fills lastCashRecord and opens the record popup
                // if the request came from the cash view. Without one, the cash view gets the
                // empty-record UI instead.
                var db = JsonUtility.FromJson<GCRedPackDrawRecord>(temp);
                isHaveDrawRecord = db.recordExist;

                if (db.recordExist)
                {
                    if (lastCashRecord == null)
                    {
                        lastCashRecord = new CashRecord();
                    }
                    // createTime is in milliseconds since the Unix epoch, and the base carries an
                    // 8-hour offset. A createTime of 0 therefore reads as 1970-01-01 08:00:00.
                    DateTime time = new DateTime(1970, 1, 1, 8, 0, 0);
                    time = time.AddMilliseconds(db.createTime);
                    lastCashRecord.cashDate = time.ToString();
                    lastCashRecord.cashNum = db.amount;
                    lastCashRecord.cashID = db.orderId;
                    lastCashRecord.isShenHe = db.completed;
                    RefreshState();
                    if (isDrawCashView)
                    {
                        OpenCashRecord();
                    }
                }
                else
                {
                    if (isDrawCashView)
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.RedPacketTiXianJiLu
                        });
                    }
                }


            }
            else
            {
                MessageManager.Instance.DispatchMessage(message);
            }
        }

        /// <summary>
        /// The flag decides whether the coming record reply opens a popup. A call with false, after
        /// init or after a withdrawal, only refreshes the state.
        /// </summary>
        public void RequestCashRecord(bool isCashView = false)
        {
            isDrawCashView = isCashView;
            CGRedPackDrawRecord drawRecord = new CGRedPackDrawRecord();
            drawRecord.SendMessage();
        }


        #endregion

        #region 消息回调处理 

        private void AddListener(string msgPath, Action<GCBase> action)
        {
            if (!msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Add(msgPath, action);
            }
            else
            {
                msgHandleDic[msgPath] = action;
            }
        }

        private void RemoveListener(string msgPath)
        {
            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Remove(msgPath);
            }
        }

        #endregion

        #region 界面状态刷新

        void RequestAD()
        {
            CGRedPackRand redPackRand = new CGRedPackRand();
            redPackRand.SendMessage();
        }

        /// <summary>
        /// Shows the get-packet button with its shaking animation while a packet exists, and the
        /// cash button otherwise. It toggles the record buttons and tells both idiom UIs to refresh
        /// their red packet button. It does nothing before Init.
        /// </summary>
        public void RefreshState(bool isRefreshButton = true, bool isCanPlayRedPacketAnimation = true)
        {
            if (!isInit)
            {
                return;
            }
            getAD.SetActive(false);
            getCash.SetActive(false);
            if (isHaveRedCash)
            {
                getAD.SetActive(true);
                getADAnim.Play();
            }
            else
            {
                getCash.SetActive(true);
            }
            getCashRecordButton.gameObject.SetActive(isHaveDrawRecord);
            cashRecordBtn.gameObject.SetActive(lastCashRecord != null);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRedPacketRefreshSignal.Dispatch((new RedPacketButtonParameter()
            {
                 IsCanPlayRedPacketAnimation = isCanPlayRedPacketAnimation,
                 IsRefreshButton = true
            }));
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankUIRedPacketRefreshSignal.Dispatch((new RedPacketButtonParameter()
            {
                IsCanPlayRedPacketAnimation = isCanPlayRedPacketAnimation,
                IsRefreshButton = true
            }));
            // Any refresh clears the big-packet popup flag in IdiomModel.
            Singleton<IdiomModel>.Instance.IsPopupBigRedPacket = false;
        }
        #endregion

       

        #region 界面动画处理

        /// <summary>
        /// Only a click opens the wait-open popup. Without a click it just refreshes, and it lets
        /// the idiom UIs play their button animation only when the call did not come from a click.
        /// </summary>
        private void ShowWaitOpen(bool isClick = false)
        {
            if (isClick)
            {
                mask.SetActive(true);
                ObjShowAnim(waitOpen.transform, true);
                haveOpen.SetActive(false);
                getADAnim.Play();
            }
            RefreshState(false, !isClick);
        }

        /// <summary>
        /// 开红包
        /// </summary>
        /// <param name="moneyNum">问答时，获取红包的数量，免答时，传入当前红包数量</param>
        public void ShowHaveOpen(float moneyNum)
        {
            // Lets ShowHaveOneAnim run again on its next call.
            isHaveOneAnimHavePlay = false;
            getADAnim.Pause();
            mask.SetActive(true);
            // The waiting popup shrinks out and is deactivated when its tween completes, while the
            // opened popup scales in at the same time.
            ObjShowAnim(waitOpen.transform, false).OnComplete(() =>
            {
                waitOpen.SetActive(false);
            });
            ObjShowAnim(haveOpen.transform, true);
            currRedNum.text = moneyNum + "元";
            allRedNum.text = "余额：" + playerMoney + "元";
            allRedNum.transform.localPosition = new Vector3(0,160,0);
            currRedNum.gameObject.SetActive(true);
            RefreshState();
        }

        /// <summary>
        /// Either popup may be open. The opened one closes at once, while the waiting one closes
        /// after its shrink tween and also sends a close report. CloseRedEnvelopeAction is nulled
        /// after its first run, so it fires at most once even if both branches run.
        /// </summary>
        private void CloseRedEnvelope()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (haveOpen.activeSelf)
            {
                haveOpen.SetActive(false);
                mask.SetActive(false);
                if(CloseRedEnvelopeAction != null)
                {
                    CloseRedEnvelopeAction();
                    CloseRedEnvelopeAction = null;
                }
            }
            if (waitOpen.activeSelf)
            {
                AllSDKManager.CloseRedReport();
                ObjShowAnim(waitOpen.transform, false).OnComplete(() =>
                {
                    waitOpen.SetActive(false);
                    mask.SetActive(false);
                    if (CloseRedEnvelopeAction != null)
                    {
                        CloseRedEnvelopeAction();
                        CloseRedEnvelopeAction = null;
                    }
                });
            }
            
            RefreshState(true, false);
            // Restarts IdiomModel's red packet timer only while the fill-in-the-blank UI is open.
            if(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.IdiomFillInTheBlank))
                Singleton<IdiomModel>.Instance.RestartCheckRedPackageTime();
        }

        /// <summary>
        /// Reuses the opened popup as a balance view. It hides the amount just gained and moves the
        /// balance text to y 93 in place of the y 160 used by ShowHaveOpen.
        /// </summary>
        public void GetCashHandler()
        {
            mask.SetActive(true);
            ObjShowAnim(haveOpen.transform, true).OnComplete(()=>
            {
            });
            currRedNum.gameObject.SetActive(false);
            allRedNum.text = "余额：" + playerMoney + "元";
            allRedNum.transform.localPosition = new Vector3(0, 93, 0);
        }

        public void GetADHandler(bool isClick = false)
        {
            ShowWaitOpen(isClick);
        }

        /// <summary>
        /// Runs once until ShowHaveOpen resets the guard. The banner drops 200 units from y 452 to
        /// y 252 over 0.5 s and waits 0.5 s. It then shrinks to 0.3 scale while flying to the
        /// get-packet button's world position, and finally hides itself and the mask and restarts
        /// the button shake.
        /// </summary>
        private void ShowHaveOneAnim()
        {
            if (isHaveOneAnimHavePlay)
            {
                return;
            }
            haveOne.transform.localPosition = new Vector3(0, 452, 0);
            haveOne.transform.localScale = Vector3.one;

            this.haveOneAnim = DOTween.Sequence();
            this.haveOneAnim.Append(this.haveOne.transform.DOLocalMoveY(this.haveOne.transform.localPosition.y - 200.0f, 0.5f));
            this.haveOneAnim.AppendInterval(0.5f);
            this.haveOneAnim.Append(this.haveOne.transform.DOScale(Vector3.one * 0.3f, 0.5f));
            this.haveOneAnim.Join(this.haveOne.transform.DOMove(this.getAD.transform.position, 0.5f));
            this.haveOneAnim.OnComplete(() =>
            {
                this.haveOne.gameObject.SetActive(false);
                this.mask.gameObject.SetActive(false);
                this.getADAnim.Play();
            });
            this.haveOne.SetActive(true);
            this.haveOneAnim.Play();
            isHaveOneAnimHavePlay = true;
        }
        /// <summary>
        /// Shared popup tween. Showing activates the object, starts it at half the target scale and
        /// eases up to full size in 0.5 s, so a target of 0.6 grows from 0.3. Hiding snaps to full
        /// size and shrinks to a tenth in 0.2 s. The caller must deactivate the object in
        /// OnComplete.
        /// </summary>
        private DG.Tweening.Tween ObjShowAnim(Transform obj, bool state, Vector3? scale = null)
        {
            if (scale == null)
            {
                scale = Vector3.one;
            }
            if (state)
            {
                obj.gameObject.SetActive(true);
                obj.localScale = scale.Value * 0.5f;
                return obj.DOScale(scale.Value, 0.5f).SetEase(Ease.OutBack);
            }
            else
            {
                obj.localScale = scale.Value * 1;
                return obj.DOScale(scale.Value * 0.1f, 0.2f).SetEase(Ease.InBack);
            }
        }


        /// <summary>
        /// Open-button handler. If a gain request was sent after the last gain reply, it sends the
        /// gain request again. Otherwise the listener's onOpen decides what happens. At start both
        /// times are unset and equal, so the first tap goes to the listener.
        /// </summary>
        private void WaitOpenHandler()
        {
            if (ManagerMediator.SystemTimeManager.ServerTime - Singleton<IdiomModel>.Instance.LastClickRedOpenTime > 15000)
            {
                IsClickOpen = false;
            }
            if (IsClickOpen)
            {
                return;
            }
            LogManager.LogError("click open");
            IsClickOpen = true;
            if ((lastQequestRedTime - lastReceiveRedTime).TotalSeconds>0)
            {
                Singleton<IdiomModel>.Instance.IsTurnGetRed = false;

                OpenRedPacket();
            }
            else
            {
                if(redPacketListener != null)
                {
                    redPacketListener.onOpen();
                }
            }
        }

        private void OpenCashView()
        {
            CloseRedEnvelope();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.RedPacketTiXian
            });
        }

        /// <summary>
        /// A limit of 0 means canGetCashLimit (30 by default). With a balance at or above the limit
        /// the fill-info form opens; with 25.5 against 30, the tip opens and shows the required
        /// amount.
        /// </summary>
        public void OpenCashTips(int cashLimit = 0)
        {
            cashLimit = cashLimit == 0 ? canGetCashLimit : cashLimit;
            if (playerMoney >= cashLimit)
            {
                ShowFillInfo();
            }
            else
            {
                cashMaxNumTexts[2].text = $"红包金额达到{cashLimit}.00元方可提现";
                cashTips.SetActive(true);
                ObjShowAnim(cashTipsObj, true);
            }
        }

        private void CloseCashTips()
        {
            ObjShowAnim(cashTipsObj, false).OnComplete(() =>
            {
                cashTips.SetActive(false);
            });
        }

        private void ShowFillInfo()
        {
            mask.SetActive(true);
            ObjShowAnim(fillInfo.transform, true, Vector3.one * 0.6f);
        }

        private void ShowSubInfo()
        {
            mask.SetActive(true);
            ObjShowAnim(SubInfo.transform, true, Vector3.one * 0.6f);
        }

        /// <summary>
        /// Handler for the redPackDraw reply, registered in Init. On success it shows the submitted
        /// popup with the entered account and an id made of the order id's first 8 characters
        /// followed by the player id. It updates the cash view's money if that view is open and
        /// fetches the new record.
        /// </summary>
        private void ReceiveSubResult(GCBase msg)
        {
            isHaveSub = false;
            GCRedPackDraw drawMsg = msg as GCRedPackDraw;
            if (drawMsg.success)
            {
                ShowSubInfo();
                acountText.text = acountInput.text + "（已绑定）";
                idText.text = drawMsg?.orderId.Substring(0,8) + playerId;
                if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.RedPacketTiXian))
                    Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMoenyRefreshSignal.Dispatch(drawMsg.redPackTotal / 100f);
            }
            else
            {
                 Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提交失败！");
            }
            RefreshState();
            allRedNum.text = "余额：" + playerMoney + "元";
            cashNum.text = playerMoney + "元";

            if (drawMsg.success)
            {
                RequestCashRecord(false);
            }

        }

        /// <summary>
        /// Closes whichever of the form, the submitted popup and the record popup are open. The
        /// mask goes off at once, not after the tweens.
        /// </summary>
        private void CloseInfo()
        {
            mask.SetActive(false);
            if (fillInfo.activeSelf)
            {
                ObjShowAnim(fillInfo.transform, false).OnComplete(() =>
                {
                    fillInfo.SetActive(false);
                });
            }
            if (SubInfo.activeSelf)
            {
                ObjShowAnim(SubInfo.transform, false).OnComplete(() =>
                {
                    SubInfo.SetActive(false);
                });
            }
            if (cashRecord.activeSelf)
            {
                CloseCashRecord();
            }
        }

        /// <summary>
        /// Requires a non-empty name, account and phone, with the phone exactly 11 characters, and
        /// stops at the first failing field with a prompt. It then withdraws the whole balance in
        /// cents, for example 30.5 yuan becomes 3050, and sets the in-flight guard.
        /// </summary>
        private void OnSubInfoHandle()
        {
            if (isHaveSub)
            {
                return;
            }
            if (nameInput.text == "")
            {

                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入姓名");
                return;
            }
            if (acountInput.text == "")
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入支付宝账号");
                return;
            }
            if (phoneInput.text == "")
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入手机号");
                return;
            }
            if (phoneInput.text.Length != 11)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入正确的手机号");

                return;
            }
            isHaveSub = true;
            CGRedPackDraw redPackDraw = new CGRedPackDraw(Mathf.RoundToInt(playerMoney * 100), acountInput.text, nameInput.text, phoneInput.text);
            redPackDraw.SendMessage();
        }

        

        /// <summary>
        /// Fills the record popup from lastCashRecord, showing the amount in yuan (3000 cents gives
        /// 30). The under-review mark shows while the record is not completed.
        /// </summary>
        private void OpenCashRecord()
        {
            if (lastCashRecord == null)
            {
                return;
            }
            mask.SetActive(true);
            ObjShowAnim(cashRecord.transform, true, Vector3.one * 0.6f);
            recordID.text = "订单号:" + lastCashRecord.cashID;
            recordDate.text = "日期:" + lastCashRecord.cashDate;
            recordCashNum.text = "金额:" + lastCashRecord.cashNum / 100f + "元";
            CashRecordShenHeZhong.gameObject.SetActive(!lastCashRecord.isShenHe);
        }

        /// <summary>
        /// Closes with the same 0.6 scale the popup opened with.
        /// </summary>
        private void CloseCashRecord()
        {
            mask.SetActive(false);
            ObjShowAnim(cashRecord.transform, false, Vector3.one * 0.6f).OnComplete(() =>
            {
                cashRecord.SetActive(false);
            });
        }

        #endregion

        #region 代码层接口
        public void Show()
        {
            RedEnvelope.SetActive(true);
        }

        public void Hide()
        {
            RedEnvelope.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Reads the cached balance stored under the saved player id, or under the current playerId
        /// when nothing is saved, with 0 when absent.
        /// </summary>
        public float GetPlayerMoney()
        {
            return PlayerPrefs.GetFloat(PlayerPrefs.GetString("PlayerId", playerId.ToString()) + "PlayerMoney", 0);
        }

        /// <summary>
        /// Converts yuan to cents with Convert.ToInt32, which rounds to the nearest integer, so
        /// 12.345 becomes 1235.
        /// </summary>
        public void SendRedPackReport(bool _gainOperate, float _totalMoney, float _gainMoney)
        {
            CGRedPackReport redPackReport = new CGRedPackReport(_gainOperate, Convert.ToInt32(_totalMoney * 100), Convert.ToInt32(_gainMoney * 100));
            redPackReport.SendMessage();
        }

        /// <summary>
        /// Does nothing once "IsReport" is non-zero. The first call, while the stored baseline is
        /// below 0.1, saves the cached balance as "OldPlayerMoney". Each call then reports that
        /// baseline with a gain of 0.
        /// </summary>
        public void RedPackReport()
        {
            if(PlayerPrefs.GetInt("IsReport",0) != 0)
            {
                return;
            }
            var _gainMoney = GetPlayerMoney();
            var _oldGainMoney = PlayerPrefs.GetFloat("OldPlayerMoney", 0); 
            if(Math.Abs(_oldGainMoney) < 0.1f)
            {
                PlayerPrefs.SetFloat("OldPlayerMoney",_gainMoney);
                _oldGainMoney = _gainMoney;
            }
            else
            {
                _oldGainMoney = PlayerPrefs.GetFloat("OldPlayerMoney",0);
            }
            
            SendRedPackReport(false, _oldGainMoney, 0);
        }

        /// <summary>
        /// A negative value reloads the balance cached under the saved player id and signals 0. Any
        /// other value becomes the balance, is cached under that id's key and is signalled. The key
        /// is the saved id followed by "PlayerMoney".
        /// </summary>
        public void SetPlayerMoney(float _num)
        {
            var _playerId = PlayerPrefs.GetString("PlayerId", "");
            if (_num < 0)
            {
                cashNum.text = PlayerPrefs.GetFloat(_playerId + "PlayerMoney",0) + "元";
                playerMoney = PlayerPrefs.GetFloat(_playerId + "PlayerMoney",0);
                Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainRedPacketMoneySignal.Dispatch(0);
                return;
            }
            cashNum.text = _num + "元";
            playerMoney = _num;

            PlayerPrefs.SetFloat(_playerId+ "PlayerMoney", _num);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainRedPacketMoneySignal.Dispatch(_num);
        }

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC; the same value goes into each message and its
        /// sign.
        /// </summary>
        public static long GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }

        /// <summary>
        /// Lowercase hex of the UTF-8 MD5 hash. The 16 hash bytes always give a 32-character
        /// string.
        /// </summary>
        public static string GetMd5Sign(string _str)
        {
            StringBuilder builder = new StringBuilder();
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(_str));
            for (int i = 0; i < hash.Length; i++)
            {
                builder.Append(hash[i].ToString("x2"));
            }
            return builder.ToString();
        }
        
        
        #region Mono
        
        /// <summary>
        /// Only the first instance wires the buttons and becomes Instance; later ones return at
        /// once. It hides every popup, builds the paused button shake and resets the shown balance
        /// to 0 before hiding the root.
        /// </summary>
        private void Awake()
        {
            if (Instance != null) return;
            waitOpenClickButton.onClick.AddListener(WaitOpenHandler);
            waitOpenCloseButton.onClick.AddListener(CloseRedEnvelope);
            haveOpenCloseButton.onClick.AddListener(CloseRedEnvelope);
            getCashRecordButton.onClick.AddListener(OpenCashRecord);

            subFillInfoButton.onClick.AddListener(OnSubInfoHandle);
            closeFillInfoButton.onClick.AddListener(CloseInfo);
            closeSubInfoButton.onClick.AddListener(CloseInfo);
            closeCashRecordButton.onClick.AddListener(CloseCashRecord);
            closeCashTipsButton.onClick.AddListener(CloseCashTips);
            haveOpenGetCashButton.onClick.AddListener(OpenCashView);
            Instance = this;
            deviceInfo = DeviceInfo.Instance;

            fillInfo.SetActive(false);
            SubInfo.SetActive(false);
            getADIcon = getAD.transform.Find("Icon").gameObject;
            cashTips.SetActive(false);
            cashTipsObj = this.cashTips.transform.GetChild(0);
            haveOne.SetActive(false);
            mask.SetActive(false);
            waitOpen.SetActive(false);
            haveOpen.SetActive(false);
            getAD.SetActive(false);
            getCash.SetActive(false);
            cashRecord.SetActive(false);
            getCashRecordButton.gameObject.SetActive(false);

            // Rotates the icon to -30° and +15° three times and settles at -11°, each step taking
            // 0.05 s, then waits 1 s. One pass takes 1.35 s, and it loops forever in yoyo mode
            // until paused.
            this.getADAnim = DOTween.Sequence();
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, animEuler/2), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, animEuler/2), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, animEuler/2), animTime));
            this.getADAnim.Append(this.getADIcon.transform.DORotate(new Vector3(0, 0, -11), animTime));
            this.getADAnim.AppendInterval(1.0f);
            this.getADAnim.SetLoops(-1, LoopType.Yoyo);
            this.getADAnim.Pause();
            // Hides the ad background image only when the native package name equals this one
            // value.
            if (NativeCodeGlobalInterface.GetPackageName() == "cn.word.idiom.tk")
            {
                adBgImage.active = false;
            }
            SetPlayerMoney(0);
            Hide();
        }
        #endregion

        #region 网络消息

        /// <summary>
        /// Base for outgoing requests. JsonUtility serializes only the public fields of subclasses,
        /// so path and Md5Key stay out of the body. Md5Key is appended last to every sign source.
        /// </summary>
        protected abstract class CGBase
        {
            protected string path;
            protected string Md5Key = "YOUR_SIGN_KEY";

            /// <summary>
            /// When no player id is known yet, a redPackInfo request is sent first. Its constructor
            /// assigns playerId, but a message built earlier keeps the id it captured then. The
            /// request goes to url + "redPack.htm?action=" + path with the JSON body.
            /// </summary>
            public void SendMessage(int timeout = 5000)
            {
                if (!RedPacketManager.Instance.isConnectServer() && path != "login")
                {
                    RedPacketManager.Instance.SendGetRedPackInfoMsg();
                }
                if (RedPacketManager.Instance.isOpenLog)
                {
                    Debug.Log("向服务器发送" + RedPacketManager.Instance.url + "redPack.htm?action=" + path + JsonUtility.ToJson(this));
                }
                NetworkManager.SendMessage(RedPacketManager.Instance.url + "redPack.htm?action=" + path, path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
            }
        }

        protected class CGRedPackInfo : CGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            /// <summary>
            /// If the saved "PlayerId" equals the in-memory id (including both empty on first run),
            /// the id becomes the device UDID plus "-" plus the bundle identifier. Only a saved
            /// value that differs is adopted.
            /// </summary>
            public CGRedPackInfo()
            {
                path = "redPackInfo";
                string savedId = PlayerPrefs.GetString("PlayerId", RedPacketManager.playerId.ToString());
                RedPacketManager.playerId = savedId == RedPacketManager.playerId ? NetworkManager.GetUDID() + "-" + Application.identifier : savedId;
                LogManager.LogError("PlayerId: ", RedPacketManager.playerId);
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                timestamp = RedPacketManager.GetTimeStamp();
                // The server must build the same concatenation in the same order: package, id,
                // timestamp, then the key.
                string signSource = gamePackage + id + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
            }
        }

        protected class CGRedPackRand : CGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;
            public string redPackStrategy;

            public CGRedPackRand()
            {
                path = "redPackRand";
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                timestamp = RedPacketManager.GetTimeStamp();
                redPackStrategy = RedPacketManager.Instance.GetFakerPackName();
                // Here the strategy name sits between the id and the timestamp in the sign source.
                string signSource = gamePackage + id + redPackStrategy + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
            }
        }

        protected class CGRedPackGain : CGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            public CGRedPackGain()
            {
                path = "redPackGain";
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                timestamp = RedPacketManager.GetTimeStamp();
                string signSource = gamePackage + id + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
            }
        }

        protected class CGRedPackDraw : CGBase
        {
            public string id;
            public string gamePackage;
            public int amount;
            public string alipayAccount;
            public string realName;
            public string mobilePhone;
            public long timestamp;
            public string sign;

            /// <summary>
            /// The amount is in cents, as built by OnSubInfoHandle.
            /// </summary>
            public CGRedPackDraw(int _amount, string _alipayAccount, string _realName, string _mobilePhone)
            {
                path = "redPackDraw";
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                amount = _amount;
                alipayAccount = _alipayAccount;
                realName = _realName;
                mobilePhone = _mobilePhone;
                timestamp = RedPacketManager.GetTimeStamp();
                // Fields are concatenated in alphabetical order of their names, with the key last;
                // changing any field or the order changes the sign.
                string signSource = alipayAccount + amount + gamePackage + id + mobilePhone + realName + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
            }
        }

        protected class CGRedPackDrawRecord : CGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            public CGRedPackDrawRecord()
            {
                path = "redPackDrawRecord";
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                timestamp = RedPacketManager.GetTimeStamp();
                string signSource = gamePackage + id + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
            }
        }

        protected class CGRedPackReport : CGBase
        {
            public string id;
            public string gamePackage;
            public bool gainOperate;
            public int totalMoney;
            public int gainMoney;
            public long timestamp;
            public string sign;

            public CGRedPackReport(bool _gainOperate, int _totalMoney, int _gainMoney)
            {
                path = "redPackReport";
                id = RedPacketManager.playerId;
                gamePackage = Application.identifier;
                gainOperate = _gainOperate;
                totalMoney = _totalMoney;
                gainMoney = _gainMoney;
                timestamp = RedPacketManager.GetTimeStamp();
                // bool.ToString gives "True" or "False", and that text is what enters the signed
                // string.
                string signSource = gamePackage + id + gainOperate.ToString() + totalMoney + gainMoney + timestamp + Md5Key;
                sign = RedPacketManager.GetMd5Sign(signSource);
                LogManager.LogError("New RedPacket CGRedPackReport->" + _totalMoney + " _gainMoney" + _gainMoney);
            }
        }

        #endregion
    }
}
