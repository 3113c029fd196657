using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for audio; it defines no behaviour of its own.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary> Background music audio source. </summary>
    public AudioSource music;
    /// <summary> Options controller. </summary>
    public OptionsController oc;
}
