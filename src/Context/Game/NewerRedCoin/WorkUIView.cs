/*
 * Work panel view. On show it scales the Bg content from zero to full size over 0.3 seconds and
 * fills the scroll list. RewardEffect shows a "+amount" label that rises and fades, then resets it
 * for the next use. OnHide clears the countdown key of every row.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
  public class WorkUIView : NewerRedCoinBaseUIView
  {
    [AutoUIInject("Bg/CloseBtn")]
    public EventTriggerListener CloseBtn;
    [AutoUIInject("Bg")]
    public Transform Content;
    [AutoUIInject("Bg/ScrollRect")]
    public WorkScrollView WorkScrollRect;
    [AutoUIInject("Bg/CoinEffect")]
    public Transform CoinEffect;

    protected override void InitAfterShow()
    {
      base.InitAfterShow();
      this.Content.localScale = Vector3.zero;
      this.Content.DOScale(1f, 0.3f);
      this.Init();
    }

    private void Init()
    {
      this.RefreshWork();
    }

    public void RefreshWork()
    {
      this.WorkScrollRect.Refresh();
    }

    public void RewardEffect(int _money)
    {
      this.CoinEffect.gameObject.SetActive(true);
      this.CoinEffect.GetChild(0).GetComponent<LinkImageText>().text = string.Format("+{0}", (object) _money);
      // The effect moves up 50 local units over 1 second while the text and icon fade over 2
      // seconds. The reset runs when the icon fade completes, after both tweens have ended.
      this.CoinEffect.DOLocalMoveY(50f, 1f);
      ((Graphic) this.CoinEffect.GetChild(0).GetComponent<LinkImageText>()).DOFade(0.0f, 2f);
      this.CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0.0f, 2f).OnComplete((TweenCallback) (() =>
      {
        this.CoinEffect.gameObject.SetActive(false);
        // Position and full opacity are restored with zero-duration tweens, so the next effect
        // starts from the same look.
        this.CoinEffect.localPosition = Vector3.zero;
        ((Graphic) this.CoinEffect.GetChild(0).GetComponent<LinkImageText>()).DOFade(1f, 0.0f);
        this.CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(1f, 0.0f);
      }));
    }

    public void CloseEvent()
    {
      ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
      Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(this.UIName);
    }

    protected override void OnHide()
    {
      base.OnHide();
      // Keys 1 to 5 match the indices the scroll view passes to its five elements, so every row's
      // timer key is cleared when the panel hides.
      for (int i = 1; i <= 5; i++)
      {
        Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + i.ToString());
      }
    }
  }
}
