/*
 * Shows a music mute toggle: sprite 0 while music plays and sprite 1 while muted. The icon is
 * synced on each enable and flipped on each press along with the mute state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    [SerializeField]
    private Sprite[] imageSprites = new Sprite[2];

    private void OnEnable()
    {
        Image image = GetComponent<Image>();

        if (SoundController.musicAudio.mute)
        {
            image.sprite = imageSprites[1];
        }
        else
        {
            image.sprite = imageSprites[0];
        }
    }

    public void ButtonPress()
    {
        Image image = GetComponent<Image>();

        // The icon follows the state before the toggle, so muted music is unmuted and gets sprite
        // 0.
        if (SoundController.musicAudio.mute)
        {
            SoundController.MusicAudioMute(false);
            image.sprite = imageSprites[0];
        }
        else
        {
            SoundController.MusicAudioMute(true);
            image.sprite = imageSprites[1];
        }
    }
}
