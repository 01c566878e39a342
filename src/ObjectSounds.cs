/*
 * Gives a GameObject a configurable 3D AudioSource, placed either on the object or on a child at
 * _audioOffset, and drives it in one of three modes chosen in the inspector. Start builds and
 * configures the source. AutoPlay then loops the first clip at once, TriggerByOther waits for
 * OnPlaySound, and PlayCross hands the clip list to AudioManager.PlaySoundCrossLoop and keeps the
 * returned Task. After Start, AnimationSoundPlay can swap the clip and move or create the offset
 * child, replacing Source when it creates a new child.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class ObjectSounds : MonoBehaviour
{
	public enum SoundType
	{
		AutoPlay,
		TriggerByOther,
		PlayCross
	}

	[SerializeField] private SoundType _audioType = SoundType.AutoPlay;
	[SerializeField] private Vector3 _audioOffset = Vector3.zero;
	[SerializeField] private Vector2 _audioRange = Vector2.up;
	[SerializeField] private AudioClip[] _audioClips;
	[SerializeField] private float _delay;
	[SerializeField] private float _volume = 1f;
	[SerializeField] private AudioMixerGroup _mixerGroup;
	[SerializeField] private AnimationCurve _curve;
	
	private AudioSource Source;
	private Task SoundPlayTask;

	// Use this for initialization
	void Start ()
	{
		if (_audioOffset.magnitude > 0)
		{
			// AnimationSoundPlay searches for a child by this same name, so the two strings must
			// match.
			var offSetObject = new GameObject().transform;
			offSetObject.name = "_DrivedAuSource";
			offSetObject.parent = transform;
			offSetObject.localPosition = _audioOffset;

			Source = offSetObject.gameObject.AddComponent<AudioSource>();
		}
		else
		{
			try
			{
				Source = gameObject.AddComponent<AudioSource>();
			}
			finally
			{
				if (null == Source)
				{
					Source = gameObject.AddComponent<AudioSource>();
				}
			}
		}

		// With no clips, every mode except PlayCross disables the source and skips the rest of
		// setup.
		if (_audioType != SoundType.PlayCross && _audioClips.Length == 0)
		{
			Debug.LogWarning("Clip Is missing"); 
			Source.enabled = false;
			return;
		}

		Source.spatialize = false;
		// spatialBlend 1 makes the source fully 3D. With the default _audioRange of (0, 1),
		// minDistance becomes 0 and maxDistance becomes 1.
		Source.spatialBlend = 1;
		if (_audioClips.Length > 0)
		{
			Source.clip = _audioClips[0];
		}
		Source.volume = _volume;
		Source.minDistance = _audioRange.x;
		Source.maxDistance = _audioRange.y;

		switch (_audioType)
		{
			case SoundType.TriggerByOther:
				ManualPlaySetting();
				break;
			case SoundType.AutoPlay:
				AutoPlaySetting();
				break;
			case SoundType.PlayCross:
				CrossLoopSetting();
				break;
			default:		
				AutoPlaySetting(); //默认自动播放
				break;
		}
		
		if (null != _mixerGroup)
		{
			Source.outputAudioMixerGroup = _mixerGroup;
		}
		
		if (_curve.keys.Length > 0)
		{
			Source.SetCustomCurve(AudioSourceCurveType.CustomRolloff, _curve);
			Source.rolloffMode = AudioRolloffMode.Custom;
		}
	}	
	
	/// <summary>
	/// 播放一段动画音效
	/// </summary>
	public void AnimationSoundPlay(AudioClip clip, Vector3 offset, float delay = 0f, bool loop = false)
	{
		//Change AudioClip
		Source.Stop();
		
		// Offsets of length 0.05 or less leave the current source where it is.
		if (offset.magnitude > 0.05f)
		{
			var existSource = transform.FindChild("_DrivedAuSource");
			if (null == existSource)
			{
				// The old source is disabled, not destroyed, and Source now points at the new
				// child's source.
				Source.enabled = false;
				
				var offSetObject = new GameObject().transform;
				offSetObject.parent = transform;
				offSetObject.localPosition = offset;
				offSetObject.name = "_DrivedAuSource";				
				
				Source = offSetObject.gameObject.AddComponent<AudioSource>();
				Source.spatialize = true;
				Source.spatialBlend = 1f;
				Source.volume = _volume;
				Source.minDistance = _audioRange.x;
				Source.maxDistance = _audioRange.y;
				
				if (null != _mixerGroup)
				{
					Source.outputAudioMixerGroup = _mixerGroup;
				}
				
				if (_curve.keys.Length > 0)
				{
					Source.SetCustomCurve(AudioSourceCurveType.CustomRolloff, _curve);
					Source.rolloffMode = AudioRolloffMode.Custom;
				}
			}
			else
			{
				existSource.localPosition = offset;
			}	 
		}

		Source.loop = loop;
		// A null clip replays whatever clip Source already holds.
		if (null != clip)
		{
			Source.clip = clip;
		}
		// delay is in seconds, and 0 plays at once.
		Source.PlayDelayed(delay);
	}

	public void ToggleCrossPlaySounds()
	{
		if (_audioType == SoundType.PlayCross && null != SoundPlayTask)
		{
			// CrossLoopSetting starts the source muted, so the first toggle makes the cross loop
			// audible.
			Source.mute = !Source.mute;
		}
	}

	public void CrossPlayNext()
	{
		if (_audioType == SoundType.PlayCross && null !=SoundPlayTask)
		{
			SoundPlayTask.Stop();
			Source.Stop();
			SoundPlayTask = AudioManager.Instance.PlaySoundCrossLoop(_audioClips, this, 20f);
		}
	}
	
	public void OnPlaySound()
	{
		if (_audioType != SoundType.PlayCross)
		{
			Source.Play();
		}
	}

	public void OnStopSound()
	{
		Source.Stop();
	}
	
	private void ManualPlaySetting()
	{
		Source.playOnAwake = false;
		Source.loop = false;
	}

	private void AutoPlaySetting()
	{
		Source.playOnAwake = true;
		Source.loop = true;	
		// A component's name is its GameObject's name, so this test passes and Play starts at
		// once.
		if (gameObject.name == name)
		{
			Source.Play();
		}	
	}

	private void CrossLoopSetting()
	{
		Source.playOnAwake = false;
		Source.loop = false;
		Source.mute = true;
		
		// With fewer than two clips, the mode becomes AutoPlay and Start runs again. That adds
		// another AudioSource and points Source at it, while the first, muted source stays on the
		// object.
		if (_audioClips.Length < 2)
		{
			_audioType = SoundType.AutoPlay;
			Start();
		}
		else
		{
			// If there is no AudioManager, no Task is stored, so ToggleCrossPlaySounds and
			// CrossPlayNext then do nothing.
			if (!AudioManager.Instance) 
			{
				Debug.Log("Audio Manager 还没初始化");	
				return;
			}
			
			SoundPlayTask = AudioManager.Instance.PlaySoundCrossLoop(_audioClips, this, 20f);
		}
	}
}
