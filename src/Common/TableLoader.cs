/*
 * Registers which packed table names map to which row template types, then turns each registered
 * table in the unpacked data into a TemplateId-keyed table of typed rows and runs post-load steps
 * on them. LoadTables must run first because it fills the caller's type-to-table dictionary.
 * AllTablePostImportData then walks that same dictionary, calling each row's PostImportData before
 * the static per-template processing steps. s_TableDefines is the one registry both lookups and
 * loading consult.
 */
using Wintellect.PowerCollections;
using System.Collections.Generic;
using System.Collections;
using System;
using DataPacker;
using UnityEngine;
using com.a.Utils;
using com.bribevex;
using com.bribevex.Common;

namespace com.bribevex.Common
{
    public static class TableLoader
    {
        static TableLoader()
        {
            // Keys are table names as they appear in the unpacker's TableNames, and values are the
            // row types LoadTables instantiates. A table whose name is missing here is skipped
            // during loading without any log.
            s_TableDefines = new Dictionary<string, Type>
            {
                {"animation",               typeof(TableTemplateAnimation)},
                {"audio",                   typeof (TableTemplateAudio)},
                {"chat_emoji",              typeof (TableTemplateChatEmoji)},
                {"client_guangbo",          typeof (TableTemplateClientGuangbo)},
                {"dian_gu_word",            typeof (TableTemplateDianGuWord)},
                {"effect",                  typeof (TableTemplateEffect)},
                {"god_friends",             typeof (TableTemplateGodFriends)},
                {"loading",                 typeof (TableTemplateLoading)},
                {"loading_text",            typeof (TableTemplateLoadingText)},
                {"message_box",             typeof (TableTemplateMessageBox)},
                {"model",                   typeof (TableTemplateModel)},
                {"model_audio",             typeof (TableTemplateModelAudio)},
                {"phone_draw_show",         typeof (TableTemplatePhoneDrawShow)},
                {"role",                    typeof (TableTemplateRole)},
                {"scene",                   typeof (TableTemplateScene)},
                {"sprite",                  typeof (TableTemplateSprite)},
                {"text_dict",               typeof (TableTemplateTextDict)},
                {"voice",                   typeof (TableTemplateVoice)},
                {"wrong_text_dict",         typeof (TableTemplateWrongTextDict)},
                {"dian_jiang",              typeof (TableTemplateDianJiang)},
                {"channel",                 typeof (TableTemplateChannel)},
                {"chiji",                   typeof (TableTemplateChiji)},
                {"chou_xian_you",           typeof (TableTemplateChouXianYou)},
                {"dian_gu",                 typeof (TableTemplateDianGu)},
                {"tiao_zhan",               typeof (TableTemplateTiaoZhan)},
                {"function",                typeof (TableTemplateFunction)},
                {"item",                    typeof (TableTemplateItem)},
                {"item_buy",                typeof (TableTemplateItemBuy)},
                {"language",                typeof (TableTemplateLanguage)},
                {"phone_sign",              typeof (TableTemplatePhoneSign)},
                {"random_reward",           typeof (TableTemplateRandomReward)},
                {"xiu_lian",                typeof (TableTemplateXiuLian)},
                {"zhuan_pan",               typeof (TableTemplateZhuanPan)},
                {"piggy_bank_level",        typeof(TableTemplatePiggyBankLevel)},
                {"piggy_bank_task",         typeof(TableTemplatePiggyBankTask)},
                {"piggy_bank_work",         typeof(TableTemplatePiggyBankWork)},
                {"operate_reason",          typeof (TableTemplateOperateReason)},
                {"list_pocket_money",       typeof (TableTemplateListPocketMoney)},
                {"list_red_coin",           typeof(TableTemplateListRedCoin)},
            };
        }

        public static ICollection<string> AllTableNames { get { return s_TableDefines.Keys; } }
        public static readonly IDictionary<string, Type> s_TableDefines;

        /// <summary>
        /// An unknown name logs an error and returns null, so callers must handle a null Type. A
        /// null name makes TryGetValue throw instead.
        /// </summary>
        public static Type TableTemplate(string keys)
        {
            Type type = null;
            bool isSuccess = s_TableDefines.TryGetValue(keys, out type);
            if (!isSuccess)
            {
                LogManager.LogError("find table error");
            }
            return type;
        }

        /// <summary>
        /// Adds one entry per registered table type found in the unpacker, mapping TemplateId to a
        /// mapped row. A type already present in loadedTables is left untouched, so a second call
        /// does not replace tables loaded earlier.
        /// </summary>
        public static void LoadTables(TableUnPacker tableUnPacker, IDictionary<Type, IDictionary<int, IData>> loadedTables)
        {
            LogManager.Log("Begin Load Tables");

            // This return happens before the try block, so on this path IsRegisterComplete is not
            // set.
            if (tableUnPacker == null) return;
            try
            {

                // TableCount, TableNames and TableContents are read only after this call. The same
                // index i pairs a table's name with its content.
                tableUnPacker.UnpackAll();

                for (int i = 0; i < tableUnPacker.TableCount; ++i)
                {
                    string tableKeyString = tableUnPacker.TableNames[i];
                    if (s_TableDefines.ContainsKey(tableKeyString))
                    {
                        Type type = s_TableDefines[tableKeyString];
                        if (!loadedTables.ContainsKey(type))
                        {
                            var tableContent = tableUnPacker.TableContents[i];
                            var tableSerializer = new TableSerializer(tableKeyString, tableContent, tableUnPacker.StringCache);
                            // A table with no rows is logged and gets no entry in loadedTables at
                            // all, not an empty one.
                            if (tableSerializer.RowCount <= 0)
                            {
                                LogManager.LogError(tableKeyString, ": invalid row count [", tableSerializer.RowCount, "]");
                                continue;
                            }
                            // PowerCollections' OrderedDictionary keeps entries sorted by key, so
                            // rows end up ordered by TemplateId rather than by line.
                            OrderedDictionary<int, IData> idTable = new OrderedDictionary<int, IData>();
                            for (int j = 0, rowCount = tableSerializer.RowCount; j < rowCount; ++j)
                            {
                                if (tableContent == null)
                                    continue;

                                if (j < 0)
                                    continue;

                                if (!tableSerializer.CheckRow(j)) 
                                    continue;

                                if (!s_TableDefines.ContainsKey(tableKeyString))
                                {
                                    LogManager.LogError("没有注册表格",tableKeyString);
                                    continue;
                                }

                                // Passing j as the constructor argument matches the templates'
                                // (int lineIndex) constructors, so each row's MapData reads its
                                // own line.
                                ITableTemplateBase table = ReflectionUtils.New(s_TableDefines[tableKeyString], j) as ITableTemplateBase;
                                if (table == null)
                                {
                                    LogManager.LogError("没有注册表格", tableKeyString);
                                    continue;
                                }
                                table.MapData(tableSerializer);

                                // TemplateId is known only after MapData, and the first row with a
                                // given id wins. For ids 5, 7, 5 on rows 0 to 2, the table keeps
                                // rows 0 and 1 and logs row 2.
                                if (idTable.ContainsKey(table.TemplateId))
                                {
                                    LogManager.LogError("表格存在相同Id table :", tableKeyString, "  Id: ", table.TemplateId);
                                    continue;
                                }
                                KeyValuePair<int, IData> newPair = new KeyValuePair<int, IData>(table.TemplateId, table);
                                idTable.Add(newPair);
                            }
                            loadedTables.Add(type, idTable);
                        }
                    }
                }
                // This flag is also set in the catch, so waiting code is released whether loading
                // finishes or throws. After an exception, loadedTables holds only the tables
                // completed before it.
                ManagerMediator.DataManager.IsRegisterComplete = true;
            }
            catch (Exception ex)
            {
                ManagerMediator.DataManager.IsRegisterComplete = true;
                LogManager.LogError(ex);
            }
        }

        /// <summary>
        /// Coroutine meant to run after LoadTables; outside play mode it yields nothing.
        /// PostImportData runs on every row in one step, ahead of the TextDict reinit and the
        /// static processing below. Each yield return null, when driven by Unity's scheduler,
        /// pushes the next step to a later frame.
        /// </summary>
        public static IEnumerator AllTablePostImportData(IDictionary<Type, IDictionary<int, IData>> loadedTables)
        {
            if (!Application.isPlaying) yield break;
            foreach (var typeTablePair in loadedTables)
            {
                foreach (var pair in typeTablePair.Value)
                {
                    pair.Value.PostImportData();
                }
            }
            ManagerMediator.TextDict.ReInit();
            yield return null;

            ManagerMediator.DailyRefreshTimeManager.OnLoadTable();
            yield return null;
            ManagerMediator.CentreServerDailyRefreshTimeManager.OnLoadTable();
            yield return null;
            // TableTemplateGodFriends.ProcessingData clears its static collections before
            // regrouping them, so rerunning this coroutine rebuilds them rather than adding to
            // them.
            TableTemplateRole.ProcessingData();
            yield return null;
            TableTemplateGodFriends.ProcessingData();
            yield return null;
            TableTemplateSprite.CalcSpriteIndex();            //计算东西的索引
            
            //在这里初始化log模块防止log初始化依赖表文件
            Singleton<LogManager>.Instance.DebugLogInReleaseBuild =
                ManagerMediator.ConfigManager.ClientConfig.DebugLogInReleaseBuild;
            yield return null;
        }
    }
}
