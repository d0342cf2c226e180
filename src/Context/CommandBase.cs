/*
 * Base class for strange commands that receives the context root GameObject, the common and SDK
 * managers, and the UI signal manager and model by injection, so derived commands can reach them.
 */
using UnityEngine;
using strange.extensions.command.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;

namespace com.bribevex.Context
{
    public class CommandBase : Command, IContextInjectInterface
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        [Inject]
        public CommonManager CommonManager { get; set; }

        /// <summary>
        /// Read through CommonManager on each access, so it only works after injection has filled
        /// that property.
        /// </summary>
        protected DataManager DataManager { get { return CommonManager.DataManager; } }

		[Inject]

		public UnitySDKManager UnitySDKManager{ get; set; }

        [Inject]
        public UISignalManager UISignalManager { get; set; }

        [Inject]
        public UIModel UIModel { get; set; }
    }
}
