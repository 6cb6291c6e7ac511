/*
 * Drives the sound and music toggles of the settings popup. Each toggle is an int in PlayerPrefs
 * that these buttons flip between 1 and 2, and SoundManager treats exactly 1 as muted. Every
 * toggle writes the new value, refreshes the button's child sprite from it and then calls
 * PlayHomeBG, so the background track follows the change at once.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour {

    public GameObject btn_sound;
    public GameObject btn_music;

    // Use this for initialization
    void Start()
    {
        // A key that was never set reads as 0, which takes the else branch just like 2.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVKwEzLW4XPgg=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVKwEzLW4XNg==");
        }

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVNRs1KiBVNwgg");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVNRs1KiBVNwA=");
        }
    }

    public void MusicButton()
    {
        // A value of 1 becomes 2 and anything else becomes 1, so an unset key (0) turns into 1 on
        // the first press.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ==")) == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ=="), 1);
        }
		// The click depends only on the sound key, so toggling music never silences it.
		PriraDor.SoundManager.PlayClickButton ();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVNRs1KiBVNwgg");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVNRs1KiBVNwA=");
        }

        // PlayHomeBG needs both keys to differ from 1, so setting music to 1 stops the track and
        // setting it to 2 plays it only if sound is not 1 as well.
        PriraDor.SoundManager.PlayHomeBG();

    }

    public void SoundButton()
    {
        // The old value is kept only for the log line at the end.
        int oldSoundSetting = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ=="));

        if (oldSoundSetting == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ=="), 1);
        }
		// Called after the write, so switching sound to 1 stops the click instead of playing it.
		PriraDor.SoundManager.PlayClickButton ();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVKwEzLW4XPgg=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ITdVKwEzLW4XNg==");
        }

        // The background track also depends on the sound key, so muting sound stops it even when
        // music is on.
        PriraDor.SoundManager.PlayHomeBG();

        Debug.Log(EncryptManager.getInstance().decode("Ki0MCwEzLSdY") + oldSoundSetting);
    }

    public void BackButton()
    {
		PriraDor.SoundManager.PlayClickButton ();
		// Only hides the popup; each toggle has already stored its value.
		this.gameObject.SetActive(false);
    }

    public void MoreGameButton()
    {

    }

    public void ButtonInvFB()
    {
		PriraDor.SoundManager.PlayClickButton ();
    }

}
