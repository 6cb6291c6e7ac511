/*
 * Holds the AudioSources for the background track and every sound effect behind static methods
 * that check PlayerPrefs on each call. A stored value of exactly 1 under the sound key mutes the
 * effects: each effect method stops its source instead of playing it. The background track plays
 * only when neither the sound key nor the music key is 1. The single instance is created from a
 * prefab the first time any method touches Instance.
 */
using UnityEngine;

namespace PriraDor
{
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager mInstance;
        /// <summary>
        /// On first access UIUtils.LoadPrefab fills mInstance by ref from a prefab with a decoded
        /// name; every static method below goes through this getter.
        /// </summary>
        public static SoundManager Instance { get { if (mInstance == null) { UIUtils.LoadPrefab<SoundManager>(ref mInstance, EncryptManager.getInstance().decode("ECwNNgoLIi0ZPws0"), true, true); } return mInstance; } }
        public AudioSource soundBG;
        /// <summary>
        /// Set when PlayHomeBG starts soundBG and cleared whenever it is stopped, so repeated
        /// PlayHomeBG calls leave a running track alone.
        /// </summary>
        public bool isSoundHomeBG;
        public AudioSource soundClickButton;
        public AudioSource sound1Up;
        public AudioSource soundPlayerShoot;
        public AudioSource soundEnemyShoot;
        public AudioSource soundToSupper;
        public AudioSource soundJump;
        public AudioSource soundBigJump;
        public AudioSource enemyDie;
        public AudioSource enemyFly_Die;
        public AudioSource brickBreak;
        public AudioSource coin;
        public AudioSource bullet_Trigger_Brick;
        public AudioSource not_Trigger_Brick;
        public AudioSource player_Die;
        public AudioSource gameOver;
        public AudioSource itemShow;
        public AudioSource keoCo;
        public AudioSource pause;
        public AudioSource toSmall;
        public AudioSource trigger_item;

        public static void PlayHomeBG()
        {
            // For example, sound 2 with music 0 plays the track, while sound 2 with music 1 stops
            // it.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1 && PlayerPrefs.GetInt(EncryptManager.getInstance().decode("DjYLMQ0QIi8NPQ==")) != 1)
            {
               
                    // Without this guard each settings toggle would call Play again and restart
                    // the track from the beginning.
                    if (Instance.isSoundHomeBG == false)
                    {
                        Instance.soundBG.Play();
                        Instance.isSoundHomeBG = true;
                    }
            }
            else
                {
                    // Clearing the flag here lets the next enabling call start the track again.
                    Instance.soundBG.Stop();
                    Instance.isSoundHomeBG = false;
                }
        }

        public static void StopHomeBG()
        {
            // Stops no matter what the stored settings are.
            Instance.soundBG.Stop();
            Instance.isSoundHomeBG = false;
        }

        public static void PlayClickButton()
        {
            // Only the sound key is checked here, never the music key, and every effect method
            // below repeats this check.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
                Instance.soundClickButton.Play();
            else
                Instance.soundClickButton.Stop();
        }

        public static void Sound1Up()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.sound1Up.Play();
            }
            else
                Instance.sound1Up.Stop();
        }

        /// <summary>
        /// Each effect owns its own AudioSource, so a repeat call restarts only that clip while
        /// other effects keep playing.
        /// </summary>
        public static void PlayerShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.soundPlayerShoot.Play();
            }
            else
                Instance.soundPlayerShoot.Stop();
        }

        public static void EnemyShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.soundEnemyShoot.Play();
            }
            else
                Instance.soundEnemyShoot.Stop();
        }

        public static void ToSupper()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.soundToSupper.Play();
            }
            else
                Instance.soundToSupper.Stop();
        }

        public static void Jump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.soundJump.Play();
            }
            else
                Instance.soundJump.Stop();
        }

        public static void BigJump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.soundBigJump.Play();
            }
            else
                Instance.soundBigJump.Stop();
        }

        /// <summary>
        /// On the muted branch Stop also cuts off a clip this source is already playing.
        /// </summary>
        public static void EnemyDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.enemyDie.Play();
            }
            else
                Instance.enemyDie.Stop();
        }

        public static void EnemyFly_Die()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.enemyFly_Die.Play();
            }
            else
                Instance.enemyFly_Die.Stop();
        }

        public static void Brick_Break()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.brickBreak.Play();
            }
            else
                Instance.brickBreak.Stop();
        }

        public static void Coin()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.coin.Play();
            }
            else
                Instance.coin.Stop();
        }

        public static void Bullet_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.bullet_Trigger_Brick.Play();
            }
            else
                Instance.bullet_Trigger_Brick.Stop();
        }

        public static void Not_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.not_Trigger_Brick.Play();
            }
            else
                Instance.not_Trigger_Brick.Stop();
        }

        public static void PlayerDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.player_Die.Play();
            }
            else
                Instance.player_Die.Stop();
        }

        /// <summary>
        /// Like every effect here, it makes a single PlayerPrefs read per call and holds no state
        /// of its own.
        /// </summary>
        public static void GameOver()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.gameOver.Play();
            }
            else
                Instance.gameOver.Stop();
        }

        public static void ItemShow()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.itemShow.Play();
            }
            else
                Instance.itemShow.Stop();
        }

        /// <summary>
        /// PopupWin calls this from its Start.
        /// </summary>
        public static void KeoCo()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.keoCo.Play();
            }
            else
                Instance.keoCo.Stop();
        }

        public static void Pause()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.pause.Play();
            }
            else
                Instance.pause.Stop();
        }

        public static void ToSmall()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.toSmall.Play();
            }
            else
                Instance.toSmall.Stop();
        }

        public static void Trigger_Item()
        {
            // The setting is read fresh on each call, so a change made in the settings popup
            // applies from the next sound on.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("ECwNNgoQIi8NPQ==")) != 1)
            {
                Instance.trigger_item.Play();
            }
            else
                Instance.trigger_item.Stop();
        }
    }
}
