/*
 * Centralises the paths the game uses: fixed Resources-relative names for tables, prefabs,
 * textures and animations; absolute locations under the persistent data folder; and format
 * templates for the numbered idiom question and explanation files. Nearly every path is built with
 * CombinePath, which joins with forward slashes, so the conversion helpers can test and cut
 * prefixes such as "Assets/Resources" or the versioned archive folder with plain string calls.
 * Static fields are set in text order, and then the static constructor creates the archive folder
 * and fixes DownloadArchivePath, the folder for the current app version where downloaded files
 * live. GetStreamingAssetsBundlePath uses that folder to prefer a downloaded copy over a bundled
 * file. The remaining helpers copy, move, delete and list files and folders, and log and return
 * empty results when a path is not a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Holds only static members, so every field below is set up once, when the type is first
    /// touched. Initialisers run top to bottom and the static constructor runs after them. A field
    /// read by an earlier initialiser must therefore be a const or be declared above that
    /// initialiser.
    /// </summary>
    public static class PathUtils
    {
        #region 目录

        /// <summary>
        /// Derived from AssetsPath on each read. When the data path contains "Shell", two levels
        /// are climbed; otherwise one. The ".." segments are left unresolved: "/w/Assets" gives
        /// "/w/Assets/../" and "/w/Shell/Assets" gives "/w/Shell/Assets/../../".
        /// </summary>
        public static string RootPath
        {
            get
            {
                return AssetsPath.Contains("Shell") ? CombinePath(AssetsPath, "../../") : CombinePath(AssetsPath, "../");
            }
        }

        public const string AssetsName = "Assets";

        private const string ResourcesName = "Resources";

        private const string StreamingAssetsName = "StreamingAssets";

        /// <summary>
        /// Captured once at type initialisation; TempPath, GameRecordPath, SharePath and
        /// ArchivePath are all built from this single captured value.
        /// </summary>
        public static readonly string PersistentDataPath = Application.persistentDataPath;

        public static readonly string TempPath = CombinePath(PersistentDataPath, "temp");

        public static readonly string GameRecordPath = CombinePath(PersistentDataPath, "GameRecord");                           

        public static readonly string SharePath = CombinePath(PersistentDataPath, "Share");

        /// <summary>
        /// Application.dataPath captured once; RootPath and every full-path conversion below use it
        /// as their prefix.
        /// </summary>
        public static readonly string AssetsPath = Application.dataPath;

        /// <summary>
        /// Built by plain concatenation, with no separator between the data path and "!assets",
        /// unlike the CombinePath-built fields around it.
        /// </summary>
        public static readonly string StreamingAssetsPath = Application.dataPath + "!assets";

        /// <summary>
        /// Ends with the platform separator, so GetStreamingAssetsBundlePath can test a file path
        /// with StartsWith and cut this prefix off, leaving a path relative to the streaming assets
        /// folder.
        /// </summary>
        public static readonly string StreamingAssetsWWWPath = Application.streamingAssetsPath + Path.DirectorySeparatorChar;

        /// <summary>
        /// GetResourcePathFromAssetPath and its siblings test for this prefix and cut its 16
        /// characters off, so it must stay in the forward-slash form that Unity asset paths use.
        /// </summary>
        public const string ResourcesAssetPath = "Assets/Resources";

        public const string ScenesAssetPath = "Assets/Scenes";

        /// <summary>
        /// Resource-relative folders like this one carry no leading "Assets/Resources";
        /// GetAssetPathFromResourcePath or GetFullPathFromResourcePath adds that part when needed.
        /// </summary>
        public const string BytesResourcePath = "Bytes";

        public const string ConfigsResourcePath = "Configs";

        public const string AudiosResourcePath = "Audios";

        public const string DatabasesResourcePath = "Databases";

        /// <summary>
        /// GetPrefabPathFromResourcePath strips this prefix and GetResourcePathFromPrefabPath adds
        /// it back; the nested prefab constants below are composed from it at compile time.
        /// </summary>
        public const string PrefabsResourcePath = "Prefabs";

        public const string PrefabsLightsResourcePath = PrefabsResourcePath + "/Lights";

        public const string PrefabsCamerasResourcePath = PrefabsResourcePath + "/Cameras";

        public const string PrefabsEffectsResourcePath = PrefabsResourcePath + "/Effects";

        public const string PrefabsUIEffectsResourcePath = PrefabsResourcePath + "/UIEffects";

        public const string PrefabsScenesResourcePath = PrefabsResourcePath + "/Scenes";

        public const string PrefabsJiaoFeiResourcePath = PrefabsScenesResourcePath + "/JiaoFei";

        public const string PrefabsRolesTankResourcePath = PrefabsResourcePath + "/Roles/Tank";

        /// <summary>
        /// IsUIPrefabPath treats any path containing this text, or the UIEffects prefix, as a UI
        /// prefab.
        /// </summary>
        public const string PrefabsUIsResourcePath = PrefabsResourcePath + "/UIs";

        public const string PrefabsUIsWidgetsResourcePath = PrefabsUIsResourcePath + "/Widgets";

        public const string UICanvasResourcePath = PrefabsUIsResourcePath + "/UICanvas.prefab";

        public const string UISpritesResourcePath = "UI/Atlases";

        public const string UISkinsResourcePath = "UI/Skins";

        public const string UIMaterialsResourcePath = "UI/Materials";

        public const string UITexturesResourcePath = "UI/Textures";

        public const string EffectUIAnimationsNonReferencesPath = "EffectsUI/Animations/NonReferences";

        public const string ModelsResourcePath = "Models";

        public const string EffectsTexturesResourcePath = "Effects/Textures";

        public const string SpineResourcePath = "Spine";

        public const string EffectsUIsTexturesResourcePath = "EffectsUI/Textures";

        public const string EffectsUIsMaterialsResourcePath = "EffectsUI/Materials";

        public const string TankTextureResourcePath = "Models/Roles/Tanks/Textures/Base";

        public const string TankLowTextureResourcePath = "Models/Roles/Tanks/Textures/Base_Low";

        public const string TankBlendTextureResourcePath = "Models/Roles/Tanks/Textures/Blend";

        public const string TankMaskTextureResourcePath = "Models/Roles/Tanks/Textures/Mask";

        /// <summary>
        /// 成语题目文件的路径
        /// </summary>
        public static  string IdiomMissionPath = "Idioms/missions/chengyu{0}.json";

        /// <summary>
        /// 成语解释文件的路径
        /// </summary>
        public static string IdiomMissionExplainPath = "Idioms/idiomsExplain/idiomExplain{0}.json";

        /// <summary>
        /// Evaluated once through CombinePath, giving "Bytes/PublicTableData.bytes"; the Shell
        /// variants below spell out the same form as constants.
        /// </summary>
        public static readonly string PublicTableFileResourcePath = CombinePath(BytesResourcePath, "PublicTableData.bytes");

        public static readonly string ClientTableFileResourcePath = CombinePath(BytesResourcePath, "ClientTableData.bytes");

        public static readonly string LanguageTableFileResourcePath = CombinePath(BytesResourcePath, "LanguageTableData.bytes");

        public static readonly string AllConfigFileResourcePath = CombinePath(BytesResourcePath, "AllConfigData.bytes");

        public const string ShellAllTableFileResourcePath = "Bytes/ShellAllTableData.bytes";

        public const string ShellAllConfigFileResourcePath = "Bytes/ShellAllConfigData.bytes";

        /// <summary>
        /// Root for downloaded and cached data. The static constructor makes sure this folder
        /// exists, and the notices, server list, version files and idiom folders all sit directly
        /// under it.
        /// </summary>
        public static readonly string ArchivePath = CombinePath(PersistentDataPath, "archive");

        /// <summary>
        /// Readonly, but set only in the static constructor, which runs after every field
        /// initialiser, so no initialiser may read it. The update table, update config and patch
        /// code fields therefore build archive/&lt;app version&gt; themselves.
        /// </summary>
        public static readonly string DownloadArchivePath;

        /// <summary>
        /// Uses AppInfoName, which is declared further down. This works only because AppInfoName is
        /// a const substituted at compile time; a non-const static field declared later would still
        /// be null here.
        /// </summary>
        public static readonly string AppInfoFilePath = CombinePath(ArchivePath, AppInfoName);

        public const string AppInfoName = "appinfo.json";

        public const string PatchVersionName = "patchversion.json";

        /// <summary>
        /// Unlike the readonly paths around it, this one is writable, so any code can point it
        /// somewhere else at run time.
        /// </summary>
        public static string PatchVersionPath = CombinePath(ArchivePath, PatchVersionName);

        public static string AfficheFileName = "affiche.json";

        public const string AfficheAfterLoginFileName = "afficheAfterLogin.json";

        /// <summary>
        /// Computed once from AfficheFileName. Assigning a new AfficheFileName later leaves this
        /// path unchanged, so the two must be set together.
        /// </summary>
        public static string AfficheFilePath = CombinePath(ArchivePath, AfficheFileName);

        public static readonly string AfficheAfterLoginFilePath = CombinePath(ArchivePath, AfficheAfterLoginFileName);

        /// <summary>
        /// Changed through SetServerList, which also rebuilds ServerListFilePath so the two stay in
        /// step.
        /// </summary>
        public static string ServerListFileName = "serverlist.json";

        public static string ServerListFilePath = CombinePath(ArchivePath, ServerListFileName);

        public static string UpdateTableDataName = "updatetable.bytes";
       
        /// <summary>
        /// Resolves to archive/&lt;app version&gt;/updatetable.bytes, the same versioned folder as
        /// DownloadArchivePath, so each app version reads its table update from its own folder.
        /// </summary>
        public static string UpdateTableDataPath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), UpdateTableDataName);

        public static string UpdateConfigName = "updateconfig.bytes";        

        public static string UpdateConfigPath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), UpdateConfigName);

        public static string InjectFixCodeName = "assembly-csharp.patch.bytes";

        /// <summary>
        /// Stored in the same versioned folder as the update table and config, alongside the files
        /// that GetArchivePathFromAssetPath maps to.
        /// </summary>
        public static string InjectFixCodePath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), InjectFixCodeName);

        /// <summary>
        /// Creates the archive folder before any caller can write under it. Only ArchivePath is
        /// created; the versioned DownloadArchivePath folder is not, so code saving there must
        /// create it first.
        /// </summary>
        static PathUtils()
        {
            DirectoryCreate(ArchivePath, true);
            DownloadArchivePath = CombinePath(ArchivePath, Version.GetAndroidAppVersion());
        }

        public static string DispatchCfgPath { get { return "ScriptableObject/RedDispatchConfig.asset"; } }

        /// <summary>
        /// Getter-based paths like this one are rebuilt through CombinePath on every read,
        /// returning "Configs/UIs" each time.
        /// </summary>
        public static string UIConfigsResourcePath { get { return CombinePath(ConfigsResourcePath, "UIs"); } }

        public static string SceneConfigsResourcePath { get { return CombinePath(ConfigsResourcePath, "Scenes"); } }

        public static string FuBenConfigsResourcePath { get { return CombinePath(ConfigsResourcePath, "FuBen"); } }

        public static string BeginnerGuideFirstBattleRecordResourcePath { get { return CombinePath(BytesResourcePath, "BeginnerGuideFirstBattleRecord.bytes"); } }

        public static string BeginnerGuideBattleSecondRecordResourcePath { get { return CombinePath(BytesResourcePath, "BeginnerGuideSecondBattleRecord.bytes"); } }

        public static string ZJMonsterBattleRecordResourcePath { get { return CombinePath(BytesResourcePath, "ZJMonsterBattleRecord.bytes"); } }

        public static string ZhenYingJunTunBattleRecordResourcePath { get { return CombinePath(BytesResourcePath, "ZhenYingJunTunBattleRecord.bytes"); } }

        /// <summary>
        /// Chains two getters: UIConfigsResourcePath yields "Configs/UIs", and the file name is
        /// then appended, giving "Configs/UIs/UIConfig.json".
        /// </summary>
        public static string UIConfigResourcePath { get { return CombinePath(UIConfigsResourcePath, "UIConfig.json"); } }

        public static string UIDynamicEffectConfigResourcePath { get { return CombinePath(UIConfigsResourcePath, "UIEffect/UIDynamicEffectConfig.json"); } }

        public static string GlobalSceneConfigResourcePath { get { return CombinePath(SceneConfigsResourcePath, "GlobalScene.json"); } }

        public static string ShareResourcePath { get { return CombinePath(BytesResourcePath, "ShareImage.bytes"); } }

        /// <summary>
        /// Unlike the neighbouring resource paths, this is an absolute path in the persistent data
        /// folder, not a Resources-relative one.
        /// </summary>
        public static string ShareDocumentPath { get { return CombinePath(PersistentDataPath, "ShareImage.jpg"); } }

        public static string FullScreenUIViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "UIView/FullScreenUIView.prefab"); } }

        public static string PopUpUIViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "UIView/PopUpUIView.prefab"); } }

        public static string LinkImageTextResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/LinkImageText.prefab"); } }

        public static string BmpFontTextResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/BmpFontText.prefab"); } }

        public static string GradientTextResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/GradientText.prefab"); } }

        public static string ScrollViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ScrollView.prefab"); } }

        public static string SmartScrollViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/SmartScrollView.prefab"); } }

        public static string MultiSmartScrollViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/MultiSmartScrollView.prefab"); } }

        public static string TextSliderResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/TextSlider.prefab"); } }

        public static string EffectUIAnimationsCombetTextsPath { get { return CombinePath(EffectUIAnimationsNonReferencesPath, "CombetTexts"); } }

        public static string EffectUITankChouKaAnimationsResourcePath { get { return CombinePath(EffectUIAnimationsNonReferencesPath, "UITank_ChouKa_XiYou_Move.controller"); } }

        public static string EffectUITankDrawShowAnimationsResourcePath { get { return CombinePath(EffectUIAnimationsNonReferencesPath, "TankDrawShowUIView_1.controller"); } }

        public static string MultiTextSliderResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/MultiTextSlider.prefab"); } }

        public static string ToggleGroupResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ToggleGroup.prefab"); } }

        public static string ToggleSmartScrollViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ToggleSmartScrollView.prefab"); } }

        public static string UIContentResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/UIContent.prefab"); } }

        public static string CountSelectorResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/CountSelector.prefab"); } }

        public static string BoxProgressResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/BoxProgress.prefab"); } }

        public static string MatterIconViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/MatterIconView.prefab"); } }

        public static string MaxOverLapMatterIconViewResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/MaxOverLapMatterIconView.prefab"); } }

        public static string MenuResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/Menu.prefab"); } }

        public static string PlayerHeadResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/PlayerHeadView.prefab"); } }

        public static string QiPaoResourcePath { get { return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/QiPao.prefab"); } }

        /// <summary>
        /// Unlike the widget paths above, which end in ".prefab", this and the scene background
        /// path end without a file extension.
        /// </summary>
        public static string UI3DLightResourcePath { get { return CombinePath(PrefabsLightsResourcePath, "UI3DLight"); } }

        public static string CameraMaskResourcePath { get { return CombinePath(PrefabsCamerasResourcePath, "Other/CameraMask_Skill.prefab"); } }

        public static string UIGreyMaterialResourcePath { get { return CombinePath(UIMaterialsResourcePath, "UIGrey.mat"); } }

        public static string UI3DActorRenderTextureResourcePath { get { return CombinePath(UITexturesResourcePath, "UI3DActor.renderTexture"); } }

        public static string UIMovieRenderTextureResourcePath { get { return CombinePath(UITexturesResourcePath, "Movie.renderTexture"); } }

        public static string HallBackgroundResourcePath { get { return CombinePath(PrefabsScenesResourcePath, "ZhuCheng/HallRender_Back"); } }

        /// <summary>
        /// Written as a literal rather than through PrefabsUIsResourcePath, but it lies under the
        /// same "Prefabs/UIs" folder, so IsUIPrefabPath accepts it.
        /// </summary>
        public static string CashDeliverySimpleRankElementView { get { return "Prefabs/UIs/RedPacketActivity/SimpleRankElement.prefab"; } }

        public static string CashDeliveryDetailRankElementView { get { return "Prefabs/UIs/RedPacketActivity/DetailRankElement.prefab"; } }

        public static string CashDeliveryRecordElementView { get { return "Prefabs/UIs/RedPacketActivity/RedDispatchRecordElement.prefab"; } }

        /// <summary>
        /// Returns false for null or empty input instead of throwing. Matching is a substring test,
        /// so both a resource path like "Prefabs/UIs/Idiom/IdiomReward" and a full asset path like
        /// "Assets/Resources/Prefabs/UIs/x.prefab" return true.
        /// </summary>
        public static bool IsUIPrefabPath(string resourcePath)
        {
            return !string.IsNullOrEmpty(resourcePath) && (resourcePath.Contains(PrefabsUIsResourcePath) || resourcePath.Contains(PrefabsUIEffectsResourcePath));
        }

        /// <summary>
        /// The Idiom and RedPacket element paths all hang off PrefabsUIsResourcePath with no
        /// extension, such as "Prefabs/UIs/Idiom/IdiomWordElementView", so IsUIPrefabPath accepts
        /// each of them.
        /// </summary>
        public static string IdiomWordElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/IdiomWordElementView");
            }
        }

        public static string IdiomAnswerElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/IdiomAnswerElementView");
            }
        }

        public static string IdiomElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/IdiomElementView");
            }
        }

        public static string IdiomRedEnvelopeElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/RedEnvelope1");
            }
        }

        public static string IdiomRoleLevelUpElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/Role/IdiomRoleLevelUpElementView");
            }
        }

        public static string IdiomXianYouElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/XianYou/IdiomXianYouElementView");
            }
        }

        public static string IdiomXianYouTuJianElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/XianYou/IdiomXianYouTuJianElementView");
            }
        }

        public static string IdiomDianGuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/Activity/IdiomDianGuElementView");
            }
        }

        public static string IdiomChapterElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/IdiomChapterElementView");
            }
        }

        /// <summary>
        /// 成语小游戏-劫富济贫-仇人界面item
        /// </summary>
        public static string RedPacketPlunderEnemyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderEnemyElementView");
            }
        }

        public static string RedPacketPlunderRobbedElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderRobbedElementView");
            }
        }

        public static string RedPacketPlunderRecordElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderRecordElementView");
            }
        }

        public static string IdiomYuanBaoEffectResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/YuanBao");
            }
        }

        public static string IdiomRewardResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Idiom/IdiomReward");
            }
        }

        /// <summary>
        /// The wallet, plan, work and record element paths share the "Prefabs/UIs/NewerRedCoin"
        /// prefix and are rebuilt on each read.
        /// </summary>
        public static string WalletElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/WalletElement");
            }
        }

        public static string PlanElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/PlanElement");
            }
        }

        public static string WorkElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/WorkElement");
            }
        }

        public static string RecordElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/TiXian/RecordElement");
            }
        }

        public static string TowerNativeResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/NativeBg");
            }
        }

        #endregion

        #region 路径转换

        /// <summary>
        /// Keeps the extension: "Assets/Resources/UI/a.png" becomes "UI/a.png" and then
        /// "&lt;dataPath&gt;/Resources/UI/a.png". A path outside Assets/Resources becomes an empty
        /// resource path, so the result is the Resources folder itself with a trailing slash.
        /// </summary>
        public static string GetFullPathFromAssetPathWithExtension(string assetPath)
        {
            return GetFullPathFromResourcePath(GetResourcePathFromAssetPathWithExtension(assetPath));
        }

        /// <summary>
        /// Same chain, but the resource path loses its extension, so the full path it yields has
        /// none either.
        /// </summary>
        public static string GetFullPathFromAssetPath(string assetPath)
        {
            return GetFullPathFromResourcePath(GetResourcePathFromAssetPath(assetPath));
        }

        public static string GetFullPathFromResourcePath(string resourcePath)
        {
            // For example, "Bytes/x.bytes" gives "<dataPath>/Resources/Bytes/x.bytes", with
            // forward slashes on every platform.
            return CombinePath(AssetsPath, ResourcesName, resourcePath);
        }

        public static string GetResourcePathFromFullPath(string fileFullPath)
        {
            // Inverse of GetFullPathFromResourcePath: MakeRelativePath returns the path relative
            // to the Resources folder.
            return MakeRelativePath(CombinePath(AssetsPath, ResourcesName), fileFullPath);
        }

        public static string GetAssetPathFromFullPath(string fileFullPath)
        {
            // Prefixes "Assets/" to the path relative to the data folder, so
            // "<dataPath>/Scenes/Main.unity" gives "Assets/Scenes/Main.unity"; CombinePath turns
            // any backslashes from MakeRelativePath into forward slashes.
            return CombinePath(AssetsName, MakeRelativePath(AssetsPath, fileFullPath));
        }

        // 应用内Assets下的文件的AssetBundle打包出来的的AB包文件的名字，更新压缩之后的路径
        public static string GetPatchBundleKeyFromAssetPath(string assetPath)
        {
            // Turns a path into a flat, lower-case key: "Assets/Resources/UI/Main.png" becomes
            // "assets_resources_ui_main.png". Trim runs after the replacements, so only outer
            // whitespace is removed.
            return assetPath.Replace("/", "_").Replace("\\", "_").Trim().ToLower();
        }

        // 应用内Assets下的文件的AssetBundle打包出来的的AB包文件的名字，更新压缩之后的路径
        public static string GetAssetPathFromPatchBundleKey(string patchBundleKey)
        {
            // Reverses only the separators. Case stays lower, and an underscore that was part of a
            // file or folder name also becomes a slash, so a key round-trips exactly only for
            // names without underscores.
            return patchBundleKey.Replace("_", "/");
        }

        // 应用内Assets下的文件的AssetBundle打包出来的的AB包文件，更新压缩之后的路径
        public static string GetArchivePathFromAssetPath(string assetPath)
        {
            // Only the asset path is lower-cased; the archive prefix keeps its case:
            // "Assets/UI/Main.bundle" becomes "<archive>/<version>/assets/ui/main.bundle", with
            // the asset part in lower case.
            return CombinePath(DownloadArchivePath, assetPath.ToLower());
        }

        /// <summary>
        /// Only paths starting with "Assets/Resources" are converted; others yield an empty string.
        /// For example, "Assets/Resources/UI/Atlases/main.png" loses its extension, then its first
        /// 16 characters, then the leading slash, leaving "UI/Atlases/main", the form
        /// Resources.Load takes.
        /// </summary>
        public static string GetResourcePathFromAssetPath(string assetPath)
        {
            if (assetPath.StartsWith(ResourcesAssetPath))
            {
                return Path.ChangeExtension(assetPath, null).Substring(ResourcesAssetPath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        /// <summary>
        /// Same cut as above but keeps the extension, so "Assets/Resources/Bytes/x.bytes" gives
        /// "Bytes/x.bytes".
        /// </summary>
        public static string GetResourcePathFromAssetPathWithExtension(string assetPath)
        {
            if (assetPath.StartsWith(ResourcesAssetPath))
            {
                return assetPath.Substring(ResourcesAssetPath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        public static string GetAssetPathFromResourcePath(string resourcePath)
        {
            // No check is made: "UI/a" becomes "Assets/Resources/UI/a", and CombinePath drops one
            // leading slash from the input.
            return CombinePath(ResourcesAssetPath, resourcePath);
        }

        /// <summary>
        /// The argument must be a resource path starting with "Prefabs":
        /// "Prefabs/UIs/UICanvas.prefab" gives "UIs/UICanvas", and anything else gives an empty
        /// string.
        /// </summary>
        public static string GetPrefabPathFromResourcePath(string assetPath)
        {
            if (assetPath.StartsWith(PrefabsResourcePath))
            {
                return Path.ChangeExtension(assetPath, null).Substring(PrefabsResourcePath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        public static string GetResourcePathFromPrefabPath(string prefabPath)
        {
            return CombinePath(PrefabsResourcePath, prefabPath);
        }

        public static string GetResourcePathFromAudioPath(string audioPath)
        {
            return CombinePath(AudiosResourcePath, audioPath);
        }

        /// <summary>
        /// Lets a downloaded copy override a bundled streaming asset. For a path under the
        /// streaming folder, the remainder is rebuilt as "Assets/StreamingAssets/&lt;rest&gt;" and
        /// mapped into the archive, so ".../ui/main.bundle" is looked up as
        /// "&lt;archive&gt;/&lt;version&gt;/assets/streamingassets/ui/main.bundle". If that file
        /// exists, its path is returned; otherwise, and for any path outside the streaming folder,
        /// the input comes back unchanged.
        /// </summary>
        public static string GetStreamingAssetsBundlePath(string filePath)
        {
            if (filePath.StartsWith(StreamingAssetsWWWPath))
            {
                string tmppath = CombinePath(AssetsName, StreamingAssetsName, filePath.Substring(StreamingAssetsWWWPath.Length)).TrimStart('/');

                string pers = GetArchivePathFromAssetPath(tmppath);
                // The existence check runs on every call, so a file written into the archive after
                // startup is found on the next lookup.
                if (File.Exists(pers))
                {
                    return pers;
                }				
            }
            return filePath;
        }
        #endregion

        #region Archive下文件路径操作

        /// <summary>
        /// Joins an archive-relative path onto archive/&lt;app version&gt; without lower-casing it,
        /// unlike GetArchivePathFromAssetPath.
        /// </summary>
        public static string GetFullPathFromArchivePath(string fileArchivePath)
        {
            return CombinePath(DownloadArchivePath, fileArchivePath);
        }

        /// <summary>
        /// Inverse of the method above: the versioned prefix and the slash after it are cut, so
        /// "&lt;archive&gt;/&lt;version&gt;/a/b.json" gives "a/b.json". Paths outside that folder
        /// give an empty string, and the prefix test is case-sensitive.
        /// </summary>
        public static string GetArchivePathFromFullPath(string fileFullPath)
        {
            if (fileFullPath.StartsWith(DownloadArchivePath))
            {
                return fileFullPath.Substring(DownloadArchivePath.Length).TrimStart('/');
            }
            return string.Empty;
        }
        #endregion

        #region 详细日志收集

        /// <summary>
        /// Returns a fixed literal on each read; no configuration is consulted.
        /// </summary>
        public static string GuangBoDownloadUrl
        {
            get
            {
                return "http://192.168.0.165/guangbo.json";
            }
        }
        #endregion

        #region 文件操作

        /// <summary>
        /// Evaluated on every access, so the managers behind ManagerMediator must already be
        /// loaded. The client config's channel string goes through StringUtils.ToEnum with
        /// Channel.Default as its second argument, and the enum, cast to int, selects the
        /// TableTemplateChannel row. That row's LogUploadURI is joined onto the upload base URL by
        /// CombinePath, which adds a slash only if the base lacks one and drops one leading slash
        /// from the URI.
        /// </summary>
        public static string LogUploadUrl
        {
            get
            {
                return PathUtils.CombinePath(ManagerMediator.DataManager.ConfigManager.ClientConfig.UploadServerBaseURL,
           ManagerMediator.DataManager.GetTableData<TableTemplateChannel>((int)StringUtils.ToEnum<Channel>(ManagerMediator.DataManager.ConfigManager.ClientConfig.Channel, Channel.Default)).LogUploadURI);
            }
        }

        public static string TankDeathTextureResourcePath
        {
            get
            {
                return CombinePath(TankMaskTextureResourcePath, "TankModel_DeathBlend");
            }
        }

        /// <summary>
        /// Returns at once for an existing folder; otherwise the DirectoryInfo overload creates it,
        /// parents first when recursive is true.
        /// </summary>
        public static void DirectoryCreate(string dirName, bool recursive = true)
        {
            if (Directory.Exists(dirName))
            {
                return;
            }
            DirectoryCreate(new DirectoryInfo(dirName), recursive);
        }

        /// <summary>
        /// Recurses up to the first missing ancestor, then creates each level on the way back down;
        /// an existing folder returns at once.
        /// </summary>
        public static void DirectoryCreate(DirectoryInfo dirInfo, bool recursive = true)
        {
            if (dirInfo.Exists)
            {
                return;
            }
            if (recursive && dirInfo.Parent != null && !dirInfo.Parent.Exists)
            {
                DirectoryCreate(dirInfo.Parent, true);
            }
            dirInfo.Create();
        }

        /// <summary>
        /// Implemented as copy then delete, so if copying throws, the delete never runs and the
        /// source stays whole. Only files are copied, so empty subfolders of the source are not
        /// recreated at the destination before the source is removed.
        /// </summary>
        public static void DirectoryMove(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName))
            {
                return;
            }
            DirectoryCopy(sourceDirName, destDirName);
            DirectoryDelete(sourceDirName);
        }

        /// <summary>
        /// A missing source returns silently. Each file's path relative to the source, such as
        /// "sub/a.txt", is rejoined onto the destination, which keeps the layout of every folder
        /// that holds a file; FileUtils.FileCopy performs each copy.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName))
            {
                return;
            }
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            foreach (var filePath in GetFilesInDirectory(sourceDirName))
            {
                var path = MakeRelativePath(sourceDirName, filePath);
                var newfilePath = CombinePath(destDirName, path);
                FileUtils.FileCopy(filePath, newfilePath);
            }
        }

        /// <summary>
        /// Works depth-first, emptying and removing children before the parent, because the
        /// Directory.Delete call used here is the non-recursive form and throws if the folder still
        /// holds anything. With recursive false, a folder that has subfolders therefore throws
        /// after its files are already gone.
        /// </summary>
        public static void DirectoryDelete(string dirName, bool recursive = true)
        {
            if (!Directory.Exists(dirName))
            {
                return;
            }
            if (recursive)
            {
                foreach (var dir in Directory.GetDirectories(dirName))
                {
                    DirectoryDelete(dir, recursive);
                }
            }
            foreach (var file in Directory.GetFiles(dirName))
            {
                var attr = File.GetAttributes(file);
                // The read-only flag is cleared first because File.Delete refuses read-only files;
                // XOR runs only when the bit is set, so it always clears the bit.
                if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(file, attr ^ FileAttributes.ReadOnly);
                }
                File.Delete(file);
            }
            Directory.Delete(dirName);
        }

        /// <summary>
        /// Deletes matching files in the top level only; subfolders, their files and the folder
        /// itself are left in place.
        /// </summary>
        public static void DirectoryDeleteOnlyFiles(string dirName, string pattern = "*")
        {
            if (!Directory.Exists(dirName))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(dirName, pattern))
            {
                var attr = File.GetAttributes(file);
                if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(file, attr ^ FileAttributes.ReadOnly);
                }
                File.Delete(file);
            }
        }

        /// <param name="pattern">
        /// x	An string literal.
        /// ?	Any single character.
        /// *	Zero or more characters.
        /// *.txt Get All File with txt extends
        /// </param>
        public static List<string> GetFilesInDirectory(string dirName, string pattern = "*", bool recursive = true)
        {
            // A path that is missing or not a folder is logged and yields an empty list rather
            // than an exception.
            if (!IsDirectory(dirName)){
                LogManager.LogError("GetFilesInDirectory path is not directory : ", dirName);
                return new List<string>();
            }
            return GetFilesInDirectory(new DirectoryInfo(dirName), pattern, recursive);
        }

        /// <summary>
        /// Every name is checked before any listing. A single bad entry makes the whole call return
        /// an empty list, and null or empty input also gives an empty list.
        /// </summary>
        public static List<string> GetFilesInDirectories(string[] dirNames, string pattern = "*", bool recursive = true)
        {
            if (dirNames == null || dirNames.Length == 0){
                return new List<string>();
            }
            var dirs = new DirectoryInfo[dirNames.Length];
            for (int i = 0, max = dirNames.Length; i < max; i++)
            {
                var dirName = dirNames[i];
                if (!IsDirectory(dirName))
                {
                    LogManager.LogError("GetFilesInDirectory path is not directory : ", dirName);
                    return new List<string>();
                }
                dirs[i] = new DirectoryInfo(dirName);
            }
            return GetFilesInDirectories(dirs, pattern, recursive);
        }

        /// <summary>
        /// Returns full paths. If GetFiles throws, the exception is logged and any files already
        /// added are kept, so the list can be partial; GetDirectories sits outside the try and can
        /// still throw. Subfolders are searched with the same pattern, and each nested level
        /// recurses again.
        /// </summary>
        public static List<string> GetFilesInDirectory(DirectoryInfo directoryInfo, string pattern, bool recursive = true)
        {
            if (!IsDirectory(directoryInfo.FullName))
            {
                LogManager.LogError("GetFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return new List<string>();
            }
            var files = new List<string>();
            if (!directoryInfo.Exists && pattern.Trim() == string.Empty)
            {
                return files;
            } 
            try
            {
                foreach (var file in directoryInfo.GetFiles(pattern))
                {
                    files.Add(file.FullName);
                }
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
            if (recursive)
            {
                foreach (var dir in directoryInfo.GetDirectories())
                {
                    files.AddRange(GetFilesInDirectory(dir, pattern));
                }
            }
            return files;
        }

        /// <summary>
        /// Unlike the string overload, a non-folder entry stops the loop with break but keeps the
        /// files already gathered from earlier entries, so the order of the array decides what is
        /// returned.
        /// </summary>
        public static List<string> GetFilesInDirectories(DirectoryInfo[] directoryInfos, string pattern, bool recursive = true)
        {
            var files = new List<string>();
            foreach (var directoryInfo in directoryInfos)
            {
                if (!IsDirectory(directoryInfo.FullName))
                {
                    LogManager.LogError("GetFilesInDirectory path is not directory : ", directoryInfo.FullName);
                    break;
                }
                if (!directoryInfo.Exists && pattern.Trim() == string.Empty)
                {
                    continue;
                }
                try
                {
                    foreach (var file in directoryInfo.GetFiles(pattern))
                    {
                        files.Add(file.FullName);
                    }
                }
                catch (System.Exception e)
                {
                   LogManager.LogException( e);
                }
                if (recursive)
                {
                    foreach (var dir in directoryInfo.GetDirectories())
                    {
                        files.AddRange(GetFilesInDirectory(dir, pattern));
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// A null patterns array throws when the overload below iterates it.
        /// </summary>
        public static List<string> GetMultiFilesInDirectory(string dirName, string[] patterns, bool recursive = true)
        {
            if (!IsDirectory(dirName))
            {
                 LogManager.LogError("GetMultiFilesInDirectory path is not directory : ", dirName);
                return new List<string>();
            }
            return GetMultiFilesInDirectory(new DirectoryInfo(dirName), patterns, recursive);
        }

        /// <summary>
        /// Runs one full listing per pattern and concatenates the lists, so a file matching two
        /// patterns appears twice: "a.png" with patterns "*.png" and "a*" is listed two times.
        /// </summary>
        public static List<string> GetMultiFilesInDirectory(DirectoryInfo directoryInfo, string[] patterns, bool recursive = true)
        {
            if (!IsDirectory(directoryInfo.FullName))
            {
                 LogManager.LogError("GetMultiFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return new List<string>();
            }
            var files = new List<string>();
            foreach (var pattern in patterns)
            {
                files.AddRange(GetFilesInDirectory(directoryInfo, pattern, recursive));
            }
            return files;
        }

        public static void DeleteFilesInDirectory(string dirName, string pattern, bool recursive = true)
        {
            if (!IsDirectory(dirName))
            {
                LogManager.LogError("DeleteFilesInDirectory path is not directory : ", dirName);
                return;
            }
            DeleteFilesInDirectory(new DirectoryInfo(dirName), pattern, recursive);
        }

        /// <summary>
        /// Deletes matching files only and keeps every folder. A blank pattern returns before
        /// anything is deleted. An exception during deletion is logged and ends this folder's pass,
        /// leaving its remaining files, but subfolders are still visited, always recursively
        /// because the nested call takes the default.
        /// </summary>
        public static void DeleteFilesInDirectory(DirectoryInfo directoryInfo, string pattern, bool isRecursion = true)
        {
            if (!IsDirectory(directoryInfo.FullName))
            {
                LogManager.LogError("DeleteFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return;
            } 
            if (!directoryInfo.Exists || pattern.Trim() == string.Empty)
            {
                return;
            }  
            try
            {
                foreach (var file in directoryInfo.GetFiles(pattern))
                {
                    file.Delete();
                }
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
            if (isRecursion)
            {
                foreach (var dir in directoryInfo.GetDirectories())
                {
                    DeleteFilesInDirectory(dir, pattern);
                }
            }
        }

        /// <summary>
        /// Directory.Exists returns false for null, empty or missing paths, so the attribute read
        /// happens only on an existing folder.
        /// </summary>
        public static bool IsDirectory(string path)
        {
            return Directory.Exists(path) && (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        public static bool IsEmptyDirectory(string path)
        {
            // A missing path counts as empty, and so does a folder holding only empty subfolders,
            // because the count is of files found recursively.
            return !IsDirectory(path) || GetFilesInDirectory(path).Count == 0;
        }

        /// <summary>
        /// 返回相对路径
        /// </summary>
        public static string MakeRelativePath(string fromPath, string toPath)
        {
            // Both arguments may be files or folders; a file is replaced by its parent folder
            // before the comparison.
            if (string.IsNullOrEmpty(fromPath) || string.IsNullOrEmpty(toPath))
            {
                return string.Empty;
            }
            var fromFile = Path.GetFullPath(fromPath);
            if (!IsDirectory(fromFile))
            {
                fromFile = Path.GetDirectoryName(fromFile);
            }

            var toFile = Path.GetFullPath(toPath);
            if (!IsDirectory(toFile))
            {
                toFile = Path.GetDirectoryName(toFile);
            }
            // Path.GetDirectoryName gives null for a root path, which would leave nothing to
            // compare.
            if (fromFile == null || toFile == null)
            {
                return string.Empty;
            }
            string result;
            // When both resolve to the same folder, the result is just the file name of toPath:
            // from "/a/b" to "/a/b/d.txt" gives "d.txt".
            if (new Uri(fromFile) == new Uri(toFile))
            {
                result = Path.GetFileName(toPath);
            }
            else
            {
                fromFile = CombinePath(fromFile, ".");
                var fromUri = new Uri(fromFile);
                var toUri = new Uri(toFile);
                // Unescaping turns encoded characters such as %20 back into spaces, and the next
                // line converts separators to the platform form.
                result = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
                result = result.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                // A folder target ends at the folder. For a file, its name is appended, so "../x"
                // becomes "../x/y.txt", and CombinePath turns any backslashes back into forward
                // slashes.
                if (!IsDirectory(toPath))
                {
                    result = CombinePath(result, Path.GetFileName(toPath));
                }
            }
            return result;
        }

        /// <summary>
        /// Joins with forward slashes and converts backslashes in every part. The first part always
        /// gains a trailing slash, inner parts get one, a single leading slash is dropped from each
        /// later part, and the last part keeps its own ending. So ("a", "/b/", "c") gives "a/b/c",
        /// ("a") gives "a/", and ("x", "y/") gives "x/y/". No normalisation happens, so ".."
        /// segments stay in the result.
        /// </summary>
        public static string CombinePath(params string[] paths)
        {
            // An empty call logs and returns an empty string; a null entry throws when Replace is
            // called on it.
            if (paths.Length == 0)
            {
                LogManager.LogError("CombinePath paths is empty");
                return string.Empty;
            }
            var first = paths[0].Replace("\\", "/");
            var result = new StringBuilder();
            var slash = "/";
            if (!first.EndsWith(slash))
            {
                first += slash;
            }
            result.Append(first);
            for (int i = 1; i < paths.Length; i++)
            {
                var item = paths[i].Replace("\\", "/");
                if (item.StartsWith("/"))
                {
                    item = item.Substring(1);
                }
                if (i != paths.Length - 1)
                {
                    if (item.EndsWith("/"))
                    {
                        item = item.Substring(0, item.Length - 1) + slash;
                    }
                    else
                    {
                        item += slash;
                    }
                }
                result.Append(item);
            }
            return result.ToString();
        }

        /// <summary>
        /// Cuts at the last dot anywhere in the string, not just in the file name: "UI/main.png"
        /// gives "UI/main", while "dir.v2/file" gives "dir". Null, empty and dotless input come
        /// back as they are.
        /// </summary>
        public static string GetPathWithoutExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            var lastIndex = path.LastIndexOf('.');
            if (lastIndex < 0 || lastIndex >= path.Length)
            {
                return path;
            }
            return path.Substring(0, lastIndex);
        }

        /// <summary>
        /// Path.GetExtension supplies ".png", so "a.png" gives "png"; a name with no extension
        /// gives an empty string, and null input comes back null.
        /// </summary>
        public static string GetExtensionWithoutPoint(string name)
        {
            var result = Path.GetExtension(name);
            if (string.IsNullOrEmpty(result))
            {
                return result;
            }
            if (result[0] != '.')
            {
                return result;
            }
            return result.Substring(1);
        }

        /// <summary>
        /// Keeps the dot: "a.png" gives ".png", a name with no extension gives an empty string, and
        /// null or empty input is returned unchanged.
        /// </summary>
        public static string GetExtensionWithPoint(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            string result = Path.GetExtension(name);
            if (!string.IsNullOrEmpty(result) && !result.StartsWith("."))
            {
                return StringUtils.LinkText(".", result);
            }
            return result;
        }

        /// <summary>
        /// Same transformation as GetPatchBundleKeyFromAssetPath, so both produce identical keys
        /// for the same path: "UI/Atlases/Main" gives "ui_atlases_main".
        /// </summary>
        public static string PathToNameString(string pathString)
        {
            return pathString.Replace("/", "_").Replace("\\", "_").Trim().ToLower();
        }

        /// <summary>
        /// Removes the folder and then the .meta file Unity keeps beside it, for example
        /// "Assets/Art/Old" and "Assets/Art/Old.meta", so no meta file is left without its folder.
        /// </summary>
        public static void DeleteUnityDirectory(string path)
        {
            DirectoryDelete(path);
            FileUtils.FileDelete(path + ".meta");
        }

        /// <summary>
        /// Returns immediate children only; a missing path makes GetDirectories throw
        /// DirectoryNotFoundException.
        /// </summary>
        public static DirectoryInfo[] GetChildDirectorys(string path)
        {
            return new DirectoryInfo(path).GetDirectories();
        }

        /// <summary>
        /// Replaces the file name and rebuilds the full path in one step so the two fields stay in
        /// step. The argument is a name under ArchivePath, not a full path.
        /// </summary>
        public static void SetServerList(string serverList)
        {
            ServerListFileName = serverList;
            ServerListFilePath = CombinePath(ArchivePath, ServerListFileName);
        }
        #endregion


        #region 成语文件包更新

        /// <summary>
        /// Folder names under ArchivePath. The matching folder paths below are computed from them
        /// once at type initialisation, so changing a name later does not move its path.
        /// </summary>
        public static string IdiomFolderName = "idioms";

        public static string IdiomExplainFolderName = "idiomsExplain";

        public static string IdiomDictionariesName = "idiomDictionaries";

        public static string IdiomXiuLianDictionariesName = "xiulian";

        public static string IdiomXiuLianName = "idiomsXiuLian";

        /// <summary>
        /// 成语题库路径：archive/idioms
        /// </summary>
        public static string IdiomFolderPath = CombinePath(ArchivePath, IdiomFolderName);

        /// <summary>
        /// 成语解析路径：archive/idiomsExplain
        /// </summary>
        public static string IdiomExplainFolderPath = CombinePath(ArchivePath, IdiomExplainFolderName);

        /// <summary>
        /// 字典文件路径：archive/idiomDictionaries
        /// </summary>
        public static string IdiomDictionariesFolderPath = CombinePath(ArchivePath, IdiomDictionariesName);

        /// <summary>
        /// 成语修炼字典路径：archive/xiulian
        /// </summary>
        public static string IdiomXiuLianDictionariesFolderPath = CombinePath(ArchivePath, IdiomXiuLianDictionariesName);
     
        /// <summary>
        /// 成语修炼路径：archive/idiomsXiuLian
        /// </summary>
        public static string IdiomXiuLianFolderPath = CombinePath(ArchivePath, IdiomXiuLianName);

        /// <summary>
        /// Download template for the numbered question files, filled through its {0} slot the same
        /// way as IdiomMissionPath; the explanation, TiaoZhan and XiuLian templates below follow
        /// the same scheme.
        /// </summary>
        public static string IdiomCDNFilePath = "https://cdn.example/yttx/kxsmallgame/hefei/liubeiidiom/missions/chengyu{0}.json";

        public static string IdiomExplainCDNFilePath = "https://cdn.example/yttx/kxsmallgame/hefei/liubeiidiom/idiomsExplain/idiomExplain{0}.json";
        
        public static string IdiomTiaoZhanCDNFilePath = "https://cdn.example/yttx/kxsmallgame/chengyu/idiomsTiaoZhan/chengyu{0}.json";

        public static string IdiomTiaoZhanExplainCDNFilePath = "https://cdn.example/yttx/kxsmallgame/chengyu/idiomsTiaoZhanExplain/idiomExplain{0}.json";

        public static string IdiomXiuLianCDNFilePath = "https://cdn.example/yttx/kxsmallgame/chengyu/idiomsXiuLian/idiomXiuLian{0}.json";
        #endregion


        #region 客户端资源更新

        /// <summary>
        /// Resolves from RootPath with its ".." segments intact, for example
        /// "/w/Assets/../BuildTools/Tools/BuildPackageData.json" for a data path of "/w/Assets";
        /// file APIs resolve those segments when the file is opened.
        /// </summary>
        public static string BuildPackageDataFilePath {
            get {
                return CombinePath(RootPath, "BuildTools/Tools/BuildPackageData.json");
            }
        }

        #endregion
    }
}
