/*
 * Holds the splash screen for splashTime seconds, then hides it and shows the main menu, and plays
 * UI sound effects at SFXVolume. Awake caches the AudioSource on the same object before Start
 * begins the timer, so the sound methods need that component present.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour 
{
	public float splashTime;
	public Menu splashScreen;

	public Menu mainMenu;
	public Menu modesMenu;

	public AudioClip bgSound;
	public AudioClip buttonPress;
	public AudioClip swooshSound;
	public AudioClip selectionSound;

	/// <summary>
	/// Volume scale passed to every PlayOneShot call below, limited to 0–1 in the Inspector.
	/// </summary>
	[Range(0, 1)]
	public float SFXVolume;

	AudioSource audioSource;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(WaitForSplashScreen_Co());
	}

	IEnumerator WaitForSplashScreen_Co()
	{
		// WaitForSeconds counts scaled game time, so a timeScale of zero keeps the splash up.
		yield return new WaitForSeconds(splashTime);
		splashScreen.Hide();
		mainMenu.Show();
	}

	public void PlayButtonPressSound()
	{
		audioSource.PlayOneShot(buttonPress, SFXVolume);
	}

	public void PlaySwooshSound()
	{
		audioSource.PlayOneShot(swooshSound, SFXVolume);
	}

	public void PlaySelectionSound()
	{
		audioSource.PlayOneShot(selectionSound, SFXVolume);
	}
}
