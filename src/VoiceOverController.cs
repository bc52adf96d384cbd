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
	/// Always returns null without playing anything.
	/// </summary>
	public AudioClip PlayVoiceOverByName(string name) {
        return null;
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
