/*
 * Central sound control for the game. Other components call its public methods through the static
 * Instance, and each sound runs on its own AudioSource taken from an assigned GameObject. Mute and
 * UnMute set the volume on every source and swap the sprite on both toggle icons; ButtonSound
 * switches between them using isCheck. Start plays the menu music and unmutes, so isCheck starting
 * false matches the unmuted state. Flight sounds chain through a five-second Invoke of Delay,
 * which starts the engine source after a takeoff or landing clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : Singleton<AudioManager>
{
    public Sprite[] volume;

    public GameObject sound;

    public GameObject sound1;

    public AudioClip[] _clipBackground;

    public AudioClip[] _clipPlan;

    public AudioClip _clipLevelUp;

    public AudioClip _clipMuaDo;

    public AudioClip _clipMenuButton;

    public AudioClip _clipTinhQuangDuong;

    public AudioClip[] _clipBonus;

    public AudioClip _clipDangBay;

    public AudioClip _clicpCanhBao;

    public AudioClip _clipMayBayRoi;

    public GameObject audioBackground;

    public GameObject audioPlan;

    public GameObject audioLevelUp;

    public GameObject audioMuaDo;

    public GameObject audioButton;

    public GameObject audioTinhQuangDuong;

    public GameObject audioBonus;

    public GameObject audioCanhBao;

    public GameObject audioMayBayBay;

    /// <summary>
    /// True while muted. Only ButtonSound flips it, so a direct call to Mute or UnMute does not
    /// update it.
    /// </summary>
    private bool isCheck;

    private void Start()
    {
        ChangedAudioBackground("Menu");
        UnMute();
    }

    public void ButtonSound()
    {
        isCheck = !isCheck;
        if (isCheck)
        {
            Mute();
        }
        else
        {
            UnMute();
        }
    }

    public void Mute()
    {
        // volume[1] is shown while muted and volume[0] while unmuted, so the array needs at least
        // two sprites.
        sound.GetComponent<Image>().sprite = volume[1];
        sound1.GetComponent<Image>().sprite = volume[1];
        audioBackground.GetComponent<AudioSource>().volume = 0f;
        audioPlan.GetComponent<AudioSource>().volume = 0f;
        audioLevelUp.GetComponent<AudioSource>().volume = 0f;
        audioMuaDo.GetComponent<AudioSource>().volume = 0f;
        audioButton.GetComponent<AudioSource>().volume = 0f;
        audioTinhQuangDuong.GetComponent<AudioSource>().volume = 0f;
        audioBonus.GetComponent<AudioSource>().volume = 0f;
        audioCanhBao.GetComponent<AudioSource>().volume = 0f;
        audioMayBayBay.GetComponent<AudioSource>().volume = 0f;
    }

    public void UnMute()
    {
        sound.GetComponent<Image>().sprite = volume[0];
        sound1.GetComponent<Image>().sprite = volume[0];
        // Background music comes back at 0.3, while every effect source returns to full volume 1.
        audioBackground.GetComponent<AudioSource>().volume = 0.3f;
        audioPlan.GetComponent<AudioSource>().volume = 1f;
        audioLevelUp.GetComponent<AudioSource>().volume = 1f;
        audioMuaDo.GetComponent<AudioSource>().volume = 1f;
        audioButton.GetComponent<AudioSource>().volume = 1f;
        audioTinhQuangDuong.GetComponent<AudioSource>().volume = 1f;
        audioBonus.GetComponent<AudioSource>().volume = 1f;
        audioCanhBao.GetComponent<AudioSource>().volume = 1f;
        audioMayBayBay.GetComponent<AudioSource>().volume = 1f;
    }

    public void ChangedAudioBackground(string nameBackground)
    {
        // Because the source is stopped first, any name other than "Menu" or "Play" leaves the
        // background silent.
        audioBackground.GetComponent<AudioSource>().Stop();
        if (nameBackground == "Menu")
        {
            audioBackground.GetComponent<AudioSource>().PlayOneShot(_clipBackground[0]);
        }
        else if (nameBackground == "Play")
        {
            audioBackground.GetComponent<AudioSource>().PlayOneShot(_clipBackground[1]);
        }
    }

    public void Play()
    {
        StopCanhBao();
    }

    public void ChangedAudioPlan(string statePlan)
    {
        // Each known state plays one _clipPlan entry, indices 0 to 7 in case order, so the array
        // needs eight clips. An unknown state plays and schedules nothing.
        switch (statePlan)
        {
            case "CatCanh3May":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[0]);
                // Invoke finds Delay by its method name after five seconds, so renaming Delay
                // would quietly stop every one of these calls from working.
                Invoke("Delay", 5f);
                break;
            case "CatCanhBoing":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[1]);
                Invoke("Delay", 5f);
                break;
            case "CatCanhGypsy":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[2]);
                Invoke("Delay", 5f);
                break;
            case "HaCanh3May":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[3]);
                Invoke("Delay", 5f);
                break;
            case "HaCanhBoing":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[4]);
                Invoke("Delay", 5f);
                break;
            case "HaGypsy":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[5]);
                Invoke("Delay", 5f);
                break;
            case "Maybayroi":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[6]);
                Invoke("Delay", 5f);
                break;
            case "HaCanhThanhCong":
                audioPlan.GetComponent<AudioSource>().PlayOneShot(_clipPlan[7]);
                // The "HaCanhThanhCong" case stops audioMayBayBay instead of scheduling Delay, so
                // the engine sound does not resume.
                audioMayBayBay.GetComponent<AudioSource>().Stop();
                break;
        }
    }

    private void Delay()
    {
        // Play uses the clip already assigned to the audioMayBayBay source, not any clip field of
        // this class.
        audioMayBayBay.GetComponent<AudioSource>().Play();
    }

    public void CanhBao()
    {
        // Play is used rather than PlayOneShot so that StopCanhBao can end the sound. A repeated
        // call restarts it from the beginning.
        audioCanhBao.GetComponent<AudioSource>().Play();
    }

    public void StopCanhBao()
    {
        audioCanhBao.GetComponent<AudioSource>().Stop();
    }

    public void LevelUp()
    {
        audioLevelUp.GetComponent<AudioSource>().PlayOneShot(_clipLevelUp);
    }

    public void MuaDo()
    {
        audioMuaDo.GetComponent<AudioSource>().PlayOneShot(_clipMuaDo);
    }

    public void MenuButton()
    {
        audioButton.GetComponent<AudioSource>().PlayOneShot(_clipMenuButton);
    }

    public void PlayTinhQuangDuong()
    {
        audioTinhQuangDuong.GetComponent<AudioSource>().Play();
    }

    public void StopTinhQuangDuong()
    {
        audioTinhQuangDuong.GetComponent<AudioSource>().Stop();
    }

    public void Bonus(int i)
    {
        // i indexes _clipBonus directly, so it must be between 0 and the array length minus one,
        // or an IndexOutOfRangeException is thrown.
        audioBonus.GetComponent<AudioSource>().PlayOneShot(_clipBonus[i]);
    }
}
