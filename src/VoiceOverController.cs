using UnityEngine;
using CalviNor;

public class VoiceOverController : MonoBehaviour {

	[SerializeField]
	private AdvanceAudioSource voAudioSource;

	public static VoiceOverController Instance;

	void Awake () {
		VoiceOverController.Instance = this;
	}

	/// <summary>
	/// Plays the clip of that name under Resources/Audio on the voice source and returns it; null when there is no
	/// such clip.
	/// </summary>
	public AudioClip PlayVoiceOverByName(string name) {
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + name);
        if (clip != null) {
            voAudioSource.BaseAudioSource.clip = clip;
            voAudioSource.Play();
        }
        return clip;
	}
	
	public void StopVoiceOver() {
		voAudioSource.Stop();
	}

	public virtual void ToggleVO (bool isOn)
	{
		GameSave.VoiceOverOn = isOn;
		// Mutes by volume rather than stopping, so playback state is kept.
		voAudioSource.BaseAudioSource.volume = isOn ? 1.0f : 0.0f;
	}
}
