/*
 * Plays one-off sound effects through a single shared AudioSource. Each Play method sets the
 * source's loop flag, then starts its clip with PlayOneShot only while isAudioOn is true, so a new
 * sound can overlap ones still playing. The clips are assigned in the Inspector.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource clipAudioSource;
    public AudioClip buttonAudio;
    public AudioClip buttonWuXiaoAudio;
    public AudioClip diLeiMoveAudio;
    public AudioClip diLeiBoomAudio;
    public AudioClip shakeTouZiAudio;
    public AudioClip shakeDownTouZiAudio;

    /// <summary>
    /// Checked on every Play call. It is hidden from the Inspector, so it can only be changed from
    /// code, and it starts true so sounds play by default.
    /// </summary>
    [HideInInspector]
    public bool isAudioOn = true;//是否打开了音效
    private void Awake()
    {
        // Keeps the shared source at full volume, so each clip's loudness comes from the clip
        // itself and the PlayOneShot scale, which defaults to 1.
        clipAudioSource.volume = 1;//设置当前AudioSource的音量是1
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void PlaybuttonAudio()
    {
        // The loop flag is set even when sound is off, so the source's state always follows the
        // last Play call regardless of isAudioOn.
        clipAudioSource.loop = false;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(buttonAudio);//执行声音一次
        }
    }
    public void PlayButtonWuXiaoAudio()
    {
        clipAudioSource.loop = false;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(buttonWuXiaoAudio);//执行声音一次
        }
    }
    public void PlayeDiLeiMoveAudio()
    {
        clipAudioSource.loop = false;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(diLeiMoveAudio);//执行声音一次
        }
    }
    public void PlayDiLeiBoomAudio()
    {
        clipAudioSource.loop = false;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(diLeiBoomAudio);//执行声音一次
        }
    }
    public void PlayShakingTouZiAudio()
    {
        clipAudioSource.loop = true;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(shakeTouZiAudio);//声音摇骰子的过程
        }
    }
    public void PlayShakeDownTouZiAudio()
    {
        clipAudioSource.loop = false;
        if (isAudioOn)
        {
            clipAudioSource.PlayOneShot(shakeDownTouZiAudio);
        }
    }
}
