/*
 * Background music and the button click; both are muted while GameDatas.isSoundOpen is off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource bgmAudioSource;
    public AudioSource buttonAudioSource;

    void Start()
    {
        GameDatas.ReadIsSoundOpen();
        RefreshSound();
        bgmAudioSource.Play();
    }

    public void PlayButtonSound()
    {
        buttonAudioSource.Play();
    }

    public void RefreshSound()
    {
        bgmAudioSource.mute = !GameDatas.isSoundOpen;
        buttonAudioSource.mute = !GameDatas.isSoundOpen;
        GameManager.gameManagerInsta.cunDangPanel.RefreshJingYinFlg();
    }
}
