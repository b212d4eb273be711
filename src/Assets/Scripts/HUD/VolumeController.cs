using UnityEngine;

public class VolumeController : MonoBehaviour
{
	/// <summary>
	/// set the intial volume the first time you activate. This is useful if the gameObject is never activated at the start
	/// </summary>
	public float initialVolume = 0;
	AudioSource source;
	public bool music = true;
	void Awake(){

		this.source = this.GetComponent<AudioSource>();
		if(this.initialVolume == 0)
		{
			this.initialVolume = this.source.volume;
		}
		this.source.volume = 0;
	}

	void Update ()
	{
		if (this.source.isPlaying) 
		{
			var playClip = false;
			if(music)
			{
				playClip = PlayerData.MusicOn();
			}else{
				playClip = PlayerData.SFXOn();
			}
			if (playClip)
			{
				this.source.volume = this.initialVolume;
			} else
			{
				this.source.volume = 0.0f;
			}
		}
	}

}
