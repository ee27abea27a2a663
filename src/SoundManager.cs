/*
 * Keeps one music channel for the whole game. Awake puts the instance in a static field and keeps
 * its object across scene loads. The two start methods loop a track, the stop method silences it,
 * and button clicks play a one-shot.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	public AudioSource audioSource;
	public AudioClip buttonClip;
	public AudioClip firstGamePlayClip;
	public AudioClip secondGamePlayClip;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void ButtonSound()
	{
		audioSource.PlayOneShot(buttonClip);
	}
	public void StartFirstGamePlaySound()
	{
		PlayGamePlaySound(firstGamePlayClip);
	}
	public void StartSecondGamePlaySound()
	{
		PlayGamePlaySound(secondGamePlayClip);
	}
	public void StopGameplaySound()
	{
		audioSource.Stop();
	}
	void PlayGamePlaySound(AudioClip clip)
	{
		audioSource.clip = clip;
		audioSource.loop = true;
		audioSource.Play();
	}
}
