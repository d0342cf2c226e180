/*
 * Maps one god-friends row, then builds static paging data after loading. Rows are grouped by
 * their Type string, and a flat id list is laid out group by group, with each group padded to
 * whole pages of MaxPerLine slots. ProcessingData must run after the table reaches the data
 * manager; it clears all three static collections first. GodFriendsTypeShowTitleIndexDic gives
 * each group's first slot in GodFriendsTemplates.
 */
using com.a.Utils;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TableTemplateGodFriends : TableTemplateBase
    {
        public TableTemplateGodFriends(int lineIndex) : base (lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);

            s.Parse(LineIndex, ref Type);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref TypeNameId);
            s.Parse(LineIndex, ref RenWu);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref RenWuNameId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref RenWuDescId);
            // Each say entry spans three columns: an unused text column, the text id and the audio
            // id. The loop fills both arrays by index MaxSayCount times.
            for (int i = 0; i < MaxSayCount; ++i)
            {
                s.SkipField(LineIndex); //客户端不需要对白
                s.Parse(LineIndex, ref SaySomemthingId[i]); //对白在资源引导中
                s.Parse(LineIndex, ref SaySomemthingAudionId[i], TypeUtils.GetEnumInvalid<AudioId>()); //角色说话的声音路径

            }
            s.Parse(LineIndex, ref ChipNum);
            s.Parse(LineIndex, ref PosY);
        }

        public override void PostImportData()
        {
            base.PostImportData();
        }


        #region ITableTemplate getter

        public string TypeName
        {
            get
            {
                return LanguageManager.ToContent(TypeNameId);
            }
        }

        public string RenWuName
        {
            get
            {
                return LanguageManager.ToContent(RenWuNameId);
            }
        }

        public string RenWuDesc
        {
            get
            {
                return LanguageManager.ToContent(RenWuDescId);
            }
        }

        #endregion

        #region Table Define

        public string Type;
        public int TypeNameId;

        public string RenWu;
        public int RenWuNameId;
        public int RenWuDescId;

        /// <summary>
        /// Sized to MaxSayCount so MapData can write by index without resizing.
        /// </summary>
        public int[] SaySomemthingId = new int[MaxSayCount];
        public AudioId[] SaySomemthingAudionId = new AudioId[MaxSayCount];

        public int ChipNum;
        public int PosY;

        #endregion

        private const int MaxSayCount = 2;//说明表头说明最多2句话
        private const int MaxPerLine = 3; //配置表一页最多3项


        public static readonly List<int> GodFriendsTemplates = new List<int>();
        public static readonly Dictionary<string, List<TableTemplateGodFriends>> GodFriendsDic = new Dictionary<string, List<TableTemplateGodFriends>>();
        public static readonly Dictionary<string, int> GodFriendsTypeShowTitleIndexDic = new Dictionary<string, int>();

        /// <summary>
        /// 读表后处理页签数据，创建无占用的表格，补齐空位
        /// </summary>
        public static void ProcessingData()
        {
            GodFriendsDic.Clear();
            GodFriendsTemplates.Clear();
            GodFriendsTypeShowTitleIndexDic.Clear();

            // Rows keep the data manager's visiting order within each group, because List.Add
            // appends them.
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateGodFriends>(delegate(TableTemplateGodFriends template)
            {
                if (!GodFriendsDic.ContainsKey(template.Type))
                {
                    GodFriendsDic.Add(template.Type, new List<TableTemplateGodFriends>());
                }
                GodFriendsDic[template.Type].Add(template);
            });

            foreach (KeyValuePair<string, List<TableTemplateGodFriends>> keyValue in GodFriendsDic)
            {
                if (!GodFriendsTypeShowTitleIndexDic.ContainsKey(keyValue.Key))
                {
                    // The current count is the slot where this group's first id will land.
                    GodFriendsTypeShowTitleIndexDic.Add(keyValue.Key, GodFriendsTemplates.Count);
                }

                List<TableTemplateGodFriends> tempList = keyValue.Value;
                foreach (TableTemplateGodFriends temp in tempList)
                {
                    GodFriendsTemplates.Add(temp.TemplateId);
                }

                // For example, 4 rows give 4 % 3 = 1, so 2 fillers and 6 slots. For 3 rows the
                // remainder is 0 and needFillerNum becomes 3, which fails the check, so a full
                // page gets no padding.
                int hasRealNums = tempList.Count % MaxPerLine;
                int needFillerNum = MaxPerLine - hasRealNums;
                if (needFillerNum < MaxPerLine)
                {
                    for (int temp = 0; temp < needFillerNum; ++temp) //补齐到一页的整数倍
                    {
                        // -1 marks a padding slot that refers to no template.
                        GodFriendsTemplates.Add(-1);
                    }
                }

            }
        }

    }
}
