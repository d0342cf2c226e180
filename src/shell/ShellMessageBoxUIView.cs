/*
 * Shows a message box whose tip comes from a text key or a string, and passes the confirm or
 * cancel choice to the callback given in the last call to Show.
 */
using System;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace com.bribevex.shell
{
    public class ShellMessageBoxUIView : MonoBehaviour
    {
        public Text Tip;

        public Action<bool> ClickAction;

        public void Show(ShellTextDictType textDictType, Action<bool> click)
        {
            Show(Singleton<DataManager>.Instance.GetShellTextString(textDictType), click);
        }

        public void Show(string tip, Action<bool> click)
        {
            ClickAction = click;
            gameObject.SetActive(true);
            // A null or empty tip keeps whatever text the box showed before.
            if (!string.IsNullOrEmpty(tip))
                Tip.text = tip;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Click(bool isConfirm)
        {
            if (null == ClickAction)
                return;
            ClickAction(isConfirm);
        }
    }
}
