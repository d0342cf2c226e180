/*
 * Voice identifiers, with the only member Voice_JiChuan set to 1 rather than 0.
 */
namespace com.bribevex.Common
{
    public enum VoiceId
    {
        Voice_JiChuan = 1,
    }
}
