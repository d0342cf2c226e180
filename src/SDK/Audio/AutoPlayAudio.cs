/*
 * Plays the serialized audio id each time this component becomes enabled, skipping any value that
 * is not a defined AudioId member.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Audio
{
    /// <summary>
    /// 节点显示时播放音频（组件启用时才播放）
    /// </summary>
    public class AutoPlayAudio : MonoBehaviour
    {
        [SerializeField]
        private AudioId _audioId;

        private void OnEnable()
        {
            if (!TypeUtils.IsEnumDefined(_audioId)) return;

            ManagerMediator.AudioManager.PlayAudio(_audioId);
        }
    }
}
