/*
 * Declares the activity start signal and a singleton that groups the activity's signals into
 * command, service and view sets. Only the view set has signals: one refreshes the daily sign-in
 * and carries an int, one starts the chip turn with a GCPhoneDraw, and one refreshes chip info
 * with a GCPhoneAddress.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityStartSignal : Signal { }

    public class ActivitySignalManager : Common.Singleton<ActivitySignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();

        public class CommandManager
        {
        }

        public class ViewManager
        {
            public readonly Signal<int> RefreshChipDailySignSignal = new Signal<int>();
            //开始转盘
            public readonly Signal<GCPhoneDraw> StartChipTurnSignal = new Signal<GCPhoneDraw>();
            public readonly Signal<GCPhoneAddress> RefreshChipinfoSignal = new Signal<GCPhoneAddress>();
        }

        public class ServiceManager
        {
        }
    }
}
