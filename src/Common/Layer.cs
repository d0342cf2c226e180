/*
 * Layer numbers. Each implicit member is one more than the member before it, so UI2DHighlight is
 * 10, TerrainEffect is 14 and Map is 19.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 图层
    /// </summary>
    public enum Layer
    {
        Default = 0,
        UI = 5,
        UDFStart = 7,
        UI3D = 8,
        SceneHighlight = 9,
        UI2DHighlight,
        UI3DHighlight,
        Terrain = 13,
        TerrainEffect,
        TankRole = 15,
        TankEffect,
        StandTable,
        Terrain_Surface,
        Map,
    }
}
