/*
 * Draws one withdrawal-amount button in a cash list and handles its tap. Refresh stores the
 * entry's position and tab, then reads the shared NewerRedCoinModel singleton (the selection index
 * and the two per-tier counts) and the data tables. From these it sets the sprite, text colour,
 * outline, overlays and amount label. The entry that matches the model's curSelectIndex also
 * writes that row's chargeID back to the model. ClickEvent runs from the button delegate that
 * Refresh installs, so a tap does nothing until Refresh has run; it checks the tier rules, may
 * move the selection, and dispatches RefreshCashListSignal so the list redraws.
 */
using com.bribevex.Common;
using com.bribevex.Context.GameMini;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class CashElement : AutoInjectUI
    {
        [AutoUIInject(true)]
        public Image Icon;

        [AutoUIInject(true)]
        public EventTriggerListener Btn;


        [AutoUIInject("Newer")]
        public GameObject Newer;

        [AutoUIInject("Already")]
        public GameObject Already;

        [AutoUIInject("Num")]
        public LinkImageText Num;

        [AutoUIInject("Count")] 
        public GameObject CountObj;
        
        [AutoUIInject("Count/Text")]
        public LinkImageText RemainCount;
        
        /// <summary>
        /// Kept from the last Refresh because ClickEvent takes no arguments and needs to know which
        /// tab and entry it belongs to.
        /// </summary>
        private int tabType;
        private int index;
        /// <summary>
        /// _index is the entry's position within the tab; _type 1 picks the tier layout backed by
        /// TableTemplateListRedCoin, and any other value picks the flat list backed by
        /// TableTemplateListPocketMoney.
        /// </summary>
        public void Refresh(int _index,int _type)
        {
            index = _index;
            this.tabType = _type;
            // All three overlays are hidden first so an element refreshed again starts clean; only
            // the branches below turn one back on.
            this.CountObj.SetActiveSilent(false);
            this.Newer.SetActiveSilent(false);
            this.Already.SetActiveSilent(false);
            if (_type == 1)
            {
                // Read for the model's current selection, not for this entry: whichever entry
                // matches the selection copies this row's chargeID into the model.
                TableTemplateListRedCoin curChargeData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                if (_index == 1)
                {
                    // The first tier allows five uses. With a count of 2 the badge reads 剩余3次 and
                    // the entry is highlighted only when curSelectIndex is 3 (1 + 2), so selection
                    // indices 1 to 5 step through this tier.
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        this.CountObj.SetActiveSilent(true);
                        this.RemainCount.text = $"剩余{5-Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount()}次";
                        this.Num.color = Color.white;
                        this.Num.GetComponent<Outline>().enabled = true;
                        this.Num.GetComponent<Outline>().effectColor = new Color(153/255f, 125/255f, 18/255f,255/255f);
                        if (1 + Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                        {
                            Singleton<NewerRedCoinModel>.Instance.curChargeID = curChargeData.chargeID;
                            this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);    
                        }
                    }
                    else
                    {
                        // Tier used up: grey text without outline, the AnNiu03 sprite and the
                        // Already overlay.
                        this.CountObj.SetActiveSilent(false);
                        this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu03);
                        this.Already.SetActiveSilent(true);
                        this.Num.color = new Color(0.25f, 0.25f, 0.25f,255/255f);
                        this.Num.GetComponent<Outline>().enabled = false;
                    }
                    // The first-tier amount is fixed in code rather than read from a table.
                    this.Num.text = $"{0.3f}元";
                }
                else if (_index == 2)
                {
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() < 5)
                    {
                        this.CountObj.SetActiveSilent(true);
                        this.RemainCount.text = $"剩余{5-Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount()}次";
                        this.Num.color = Color.white;
                        this.Num.GetComponent<Outline>().enabled = true;
                        this.Num.GetComponent<Outline>().effectColor = new Color(153/255f, 125/255f, 18/255f,255/255f);
                        // Second-tier selection indices start at 6: with a count of 0 the entry is
                        // highlighted when curSelectIndex is 6, and with a count of 4 when it is
                        // 10.
                        if (6 + Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                        {
                            Singleton<NewerRedCoinModel>.Instance.curChargeID = curChargeData.chargeID;
                            this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);    
                        }
                        else
                        {
                            this.Num.color = Color.white;
                            this.Num.GetComponent<Outline>().enabled = true;
                            this.Num.GetComponent<Outline>().effectColor = new Color(0.25f, 0.25f, 0.25f,255/255f);
                            this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);    
                        }
                    }
                    else
                    {
                        this.CountObj.SetActiveSilent(false);
                        this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu03);
                        this.Already.SetActiveSilent(true);
                        this.Num.color = new Color(0.25f, 0.25f, 0.25f,255/255f);
                        this.Num.GetComponent<Outline>().enabled = false;
                    }
                    this.Num.text = $"{0.5f}元";
                }
                else
                {
                    // Entries from 3 on show the highlighted style only at index 3, and only after
                    // the second tier's five uses are spent; until then every such entry gets the
                    // AnNiu02 look with a grey outline.
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() >= 5)
                    {
                        if (_index == 3)
                        {
                            this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                            this.Num.color = Color.white;
                            this.Num.GetComponent<Outline>().enabled = true;
                            this.Num.GetComponent<Outline>().effectColor = new Color(153/255f, 125/255f, 18/255f,255/255f);
                        }
                        else
                        {
                            this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                            
                            this.Num.color = Color.white;
                            this.Num.GetComponent<Outline>().enabled = true;
                            this.Num.GetComponent<Outline>().effectColor = new Color(0.25f, 0.25f, 0.25f,255/255f);
                        }
                    }
                    else
                    {
                        this.Num.color = Color.white;
                        this.Num.GetComponent<Outline>().enabled = true;
                        this.Num.GetComponent<Outline>().effectColor = new Color(0.25f, 0.25f, 0.25f,255/255f);
                        this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);    
                    }

                    // Every entry from 3 on except index 6 shows the Newer overlay.
                    if (index != 6)
                    {
                        this.Newer.SetActiveSilent(true);    
                    }
                    
                    // These entries read their amount from table row _index + 8, so entry 3 shows
                    // row 11; the same offset decides whether it is the selected one.
                    this.Num.text = $"{ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(_index+8).money.ToString()}元";
                    if (_index + 8 == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                    {
                        Singleton<NewerRedCoinModel>.Instance.curChargeID =
                            curChargeData.chargeID;
                    }
                }
            }
            else
            {
                // Pocket-money tab: the entry whose index equals curSelectIndex gets AnNiu01 and
                // the gold outline and writes that row's chargeID to the model; the others get
                // AnNiu02 and a grey outline.
                TableTemplateListPocketMoney curChargeData = ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                if (_index == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                {
                    this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                    this.Num.color = Color.white;
                    this.Num.GetComponent<Outline>().enabled = true;
                    this.Num.GetComponent<Outline>().effectColor = new Color(153/255f, 125/255f, 18/255f,255/255f);
                   Singleton<NewerRedCoinModel>.Instance.curChargeID = curChargeData.chargeID;
                }
                else
                {
                    this.Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                    this.Num.color = Color.white;
                    this.Num.GetComponent<Outline>().enabled = true;
                    this.Num.GetComponent<Outline>().effectColor = new Color(0.25f, 0.25f, 0.25f,255/255f);
                }
                // The label shows the money of row _index, so entry positions on this tab match
                // table keys directly.
                this.Num.text = $"{ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(_index).money.ToString()}元";
            }
            
            // Assigning the delegate replaces any earlier one, so repeated Refresh calls leave a
            // single click handler on the button.
            Btn.OnClickDelegate = delegate(GameObject go, PointerEventData clickdata)
            {
                ClickEvent();
            };
        }

        /// <summary>
        /// Plays the button sound, then either returns early or dispatches RefreshCashListSignal,
        /// which leads the list to call Refresh on its entries again.
        /// </summary>
        private void ClickEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (tabType == 1)
            {
                // On tab 1 a tap never changes curSelectIndex; it only passes the guards and
                // triggers a redraw. Entry 1 is blocked once its five uses are spent.
                if (index == 1)
                {
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() >= 5)
                    {
                        return;
                    }
                }
                else if(index == 2)
                {
                    // Entry 2 needs the first tier finished; the prompt asks the player to
                    // withdraw the previous tier first.
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        Singleton<Context.UI.UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() >= 5)
                    {
                        return;
                    }
                }
                else
                {
                    // Entries past 2 need both tiers finished, and only entry 3 gets past the last
                    // check; any higher index shows the same prompt.
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        Singleton<Context.UI.UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() < 5)
                    {
                        Singleton<Context.UI.UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }

                    if (index > 3)
                    {
                        Singleton<Context.UI.UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                }

            }
            else
            {
                // On the other tab the tap moves the selection to this entry and copies its row's
                // chargeID into the model before the list redraws.
                Singleton<NewerRedCoinModel>.Instance.curSelectIndex = index;
                
                TableTemplateListPocketMoney curChargeData = ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                    
                 
                    Singleton<NewerRedCoinModel>.Instance.curChargeID = curChargeData.chargeID;
            }
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshCashListSignal.Dispatch();
        }
    }
}
