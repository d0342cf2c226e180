/*
 * Drives a red-packet button with two faces, a cash button and an ad icon, plus a short burst
 * animation. Init must run first: it sets the initial visibility, builds the paused wiggle
 * sequence on the ad icon and hooks both clicks to RedPacketManager. Refresh does nothing until
 * the manager reports init success, then uses the parameter flags to play the burst and to switch
 * faces by whether red cash is available.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.RedPacket;

namespace com.bribevex.Context.Game.Idiom
{
    public class RedPacketButtonElementView : UIElementView
    {
        /// <summary>
        /// Refresh needs Init to have run first, because it calls Play or Pause on this sequence.
        /// </summary>
        Sequence getADAnim;
        const float animEuler = 30;
        const float animTime = 0.05f;

        [AutoUIInject("GetCash")]
        public EventTriggerListener GetCash;

        [AutoUIInject("GetAD/Icon")]
        public EventTriggerListener GetAD;

        [AutoUIInject("GetAD/Icon")]
        public Image GetADIcon;

        [AutoUIInject("GetCash/Text")]
        public Text GetCashText;

        [AutoUIInject("RedPacketAnimation")]
        public GameObject RedPacketAnimation;


        public RedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        { }

        public void Refresh(RedPacketButtonParameter parameter)
        {
            // 刷新按钮先显示提现还是视频
            if (RedPacketManager.IsInitSuccess)
            {
                if (parameter.IsCanPlayRedPacketAnimation)
                {
                    if (RedPacketManager.Instance.isHaveRedCash)
                    {
                        GameObjectHelper.SetActiveSilent(RedPacketAnimation, true);

                        // The burst is hidden again 1.3 seconds later through the task queue.
                        ManagerMediator.TaskQueueManager.DelayAction(() => {
                            GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);
                        }, 1.3f);
                    }
                }
                // 刷新按钮
                if (parameter.IsRefreshButton)
                {
                    bool haveCash = RedPacketManager.Instance.isHaveRedCash;
                    // With red cash the ad icon container shows and the cash button hides; without
                    // it, the reverse.
                    GameObjectHelper.SetActiveSilent(GetCash.gameObject, !haveCash);
                    GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, haveCash);
                    GetCashText.text = RedPacketManager.Instance.cashNum.text;
                    // The wiggle runs only while the ad face is showing and is paused otherwise.
                    if (RedPacketManager.Instance.isHaveRedCash)
                    {
                        getADAnim.Play();
                    }
                    else
                    {
                        getADAnim.Pause();
                    }
                }
            }
        }

        public void Init()
        {
            // The whole element stays hidden when the model's IsNotShowRed returns true.
            GameObjectHelper.SetActiveSilent(Transform.gameObject, !Singleton<IdiomModel>.Instance.IsNotShowRed());
            GameObjectHelper.SetActiveSilent(GetCash.gameObject, false);
            GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, false);
            GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);
            getADAnim = DOTween.Sequence();
            // Seven 0.05 s steps swing the icon on z to -30, 15, -30, 15, -30, 15 and -11 degrees,
            // 0.35 s in total, followed by a 1 s hold.
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -11), animTime));
            getADAnim.AppendInterval(1);
            // Infinite Yoyo loops play every other pass backward, so a backward pass begins with
            // the hold and then reverses the swings.
            getADAnim.SetLoops(-1, LoopType.Yoyo);
            getADAnim.Pause();

            GetCash.OnClickDelegate = (go, data) => {
                RedPacketManager.Instance.GetCashHandler();
            };
            GetAD.OnClickDelegate = (go, data) => {
                RedPacketManager.Instance.GetADHandler(true);
            };
        }
    }
}
