/*
 * Scene ids numbered from 1: the loader, then login, then hall.
 */
namespace com.bribevex.Common
{
    public enum SceneId
    {
        SceneLoader = 1,
        Login = 2,
        Hall = 3,
    }
}
