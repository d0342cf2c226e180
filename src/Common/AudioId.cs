/*
 * Assigns audio ids in bands: Bgm at 100000, the members from Button counting up from 200000
 * (Close is 200001), and HongBaoLaiLa at 300000.
 */
namespace com.bribevex.Common
{
    public enum AudioId
    {
        Bgm = 100000, //Bgm

        Button = 200000,
        Close,
        Error,
        Hint,
        Right,
        ItemGet,
        PassLevel,
        PassLevelFirwords,
        WordSign,
        Word,
        Build,
        XiuWeiPromote,
        LevelUp,
        Gold,
        CurtainOpen,

        HongBaoLaiLa = 300000,
    }
}
