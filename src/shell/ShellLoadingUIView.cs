/*
 * Drives the loading screen. Show resets the bar and wires up the notice buttons,
 * StartToLoadResource starts a coroutine that raises the bar a step each frame, and
 * EndToLoadResource sets it to full. Every progress change goes through UpdateProgress, which also
 * rewrites the tip with the whole percentage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using com.bribevex.Common;
using com.bribevex.nativecode;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.shell
{
    public class ShellLoadingUIView : MonoBehaviour // 始终保持存活状态
    {
        [SerializeField] private Slider _slider;
        public GameObject BG;
        public Text Tip;
        public Button Policy;
        public Button Protocol;

        /// <summary>
        /// Fraction added to the slider on each frame of UpdateProgressSelf.
        /// </summary>
        private const float Speed = 0.02f;

        private IEnumerator _progressRoutine;

        public void Show()
        {
            gameObject.SetActive(true);
            Tip.gameObject.SetActive(true);
       
            _slider.value = 0f;
            _slider.gameObject.SetActive(false);

            // For one specific package name the background is hidden.
            if (NativeCodeGlobalInterface.GetPackageName() == "com.kx.dian.and")
            {
                BG.gameObject.SetActive(false);
            }
            
            Policy.onClick.AddListener(OpenPolicy);
            Protocol.onClick.AddListener(OpenProtocol);
        }

        private void OpenPolicy()
        {
            Application.OpenURL("https://cdn.example/notice/private.html");
        }
        private void OpenProtocol()
        {
            Application.OpenURL("https://cdn.example/notice/service.html");
        }
        
        public void ShowTip(ShellTextDictType shellTextDictType, params object[] param)
        {
            // Undefined enum values are ignored; otherwise only the tip is shown, and its text is
            // left as it is.
            if (!TypeUtils.IsEnumDefined(shellTextDictType))
            {
                return;
            }

            Tip.gameObject.SetActive(true);
        }

        public void ShowProgress(float percent, ShellTextDictType shellTextDictType, params object[] param)
        {
            if (!TypeUtils.IsEnumDefined(shellTextDictType))
            {
                return;
            }
            
            _slider.gameObject.SetActive(false);
            UpdateProgress(percent);
        }

        public void HideProgress()
        {
            _slider.gameObject.SetActive(false);
        }

        public void StartToLoadResource()
        {
            ShowProgress(0f, ShellTextDictType.LoadingResource);
            _progressRoutine = UpdateProgressSelf();
            ContextEntranceUtils.StaticStartCoroutine(_progressRoutine);
        }

        public void EndToLoadResource()
        {
            if (_progressRoutine != null)
            {
                ContextEntranceUtils.StaticStopCoroutine(_progressRoutine);
                _progressRoutine = null;
            }
            UpdateProgress(1f);
        }

        private IEnumerator UpdateProgressSelf()
        {
            while (true)
            {
                UpdateProgress(_slider.value + Speed);
                // The loop ends once the slider reads 1 or more, then hides the bar.
                if (_slider.value >= 1f)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }

            _slider.gameObject.SetActive(false);
        }

        private void UpdateProgress(float percent)
        {
            // The percent is turned into a whole number capped at 100 and then scaled back. For
            // example, 0.537 gives 53, so the slider shows 0.53 and the tip ends in 53%, while 1.2
            // gives 100.
            _slider.value = Math.Min((long) (percent * 100f), 100) * 0.01f;
            Tip.text = "正在加载本地资源" + Math.Min((long) (percent * 100f), 100) + "%";
        }
        
    }
}
