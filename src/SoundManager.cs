using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The game's audio: one clip per GameManager.SoundState and one per prey index (set in the scene),
/// background music, and sound and music on or off as saved.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager> {

	public AudioClip[] sounds = new AudioClip[(int)GameManager.SoundState.NONE];
	public AudioClip[] preySounds = new AudioClip[23];
	public AudioClip music;

	AudioSource musicSource;
	AudioSource soundSource;

	void Awake(){
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		soundSource = gameObject.AddComponent<AudioSource>();
	}

	public void setMusicAndSound(){
		soundSource.mute = PlayerPrefs.GetBool("isSoundMuted");
		musicSource.mute = PlayerPrefs.GetBool("isMusicMuted");
		if(!musicSource.isPlaying){
			musicSource.clip = music;
			musicSource.Play();
		}
	}

	// Plays the sound of the game's current sound state; the mute states change the settings.
	public void PlaySound(){
		GameManager.SoundState state = SingeltonBase<GameManager>.Instance.GetSoundState();
		switch(state){
		case GameManager.SoundState.MUTESOUND:
			SaveSetting("isSoundMuted", true);
			break;
		case GameManager.SoundState.UNMUTESOUND:
			SaveSetting("isSoundMuted", false);
			break;
		case GameManager.SoundState.MUTEMUSIC:
			SaveSetting("isMusicMuted", true);
			break;
		case GameManager.SoundState.UNMUTEMUSIC:
			SaveSetting("isMusicMuted", false);
			break;
		case GameManager.SoundState.NONE:
			break;
		default:
			if(!soundSource.mute)
				soundSource.PlayOneShot(sounds[(int)state]);
			break;
		}
	}

	public void PlayPreySound(int index){
		if(!soundSource.mute)
			soundSource.PlayOneShot(preySounds[index]);
	}

	void SaveSetting(string key, bool muted){
		PlayerPrefs.SetBool(key, muted);
		PlayerPrefs.Flush();
		setMusicAndSound();
	}
}
