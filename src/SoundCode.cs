/*
 * Plays background music and sound effects through five AudioSource objects found by scene path,
 * keeping clips and object references in static fields shared by every SoundCode instance.
 * setupSound must run before the other methods, since playing, stopping, pausing and volume calls
 * all read those statics without null checks. Music uses one source. Effects rotate over three
 * sources so up to three can overlap, and a fourth source is kept for jingle calls.
 */
using UnityEngine;
using System;

public class SoundCode : MonoBehaviour
{

	/// <summary>
	/// Clip assets assigned in the Inspector; setupSound copies them into the static arrays that
	/// the play methods read.
	/// </summary>
	public AudioClip[] bgmClip = new AudioClip[8];
	public AudioClip[] seClip = new AudioClip[24];
	/// <summary>
	/// Only indices 0..3 of the music array and 0..20 of the effect array are filled by setupSound,
	/// so any other index stays null.
	/// </summary>
	public static AudioClip[] audioClipBgm = new AudioClip[8];
	public static AudioClip[] audioClipSe = new AudioClip[24];
	public static GameObject objectSoundBGM = null;
	public static GameObject objectSoundSE0 = null;
	public static GameObject objectSoundSE1 = null;
	public static GameObject objectSoundSE2 = null;
	public static GameObject objectSoundSE3 = null;
	/// <summary>
	/// Index of the effect source used last. playSE advances it before choosing, so starting from 0
	/// it cycles 1, 2, 0, 1 and so on.
	/// </summary>
	public static int se_count = 0;
	
	public virtual void  Start()
	{
		
	}
	/// <summary>
	/// GameObject.Find returns null for an object missing from the scene, and the later calls
	/// dereference these fields directly.
	/// </summary>
	public virtual void  setupSound()
	{
		//サウンドオブジェクトを探して確保
		objectSoundBGM = GameObject.Find("System/AudioBGM");
		objectSoundSE0 = GameObject.Find("System/AudioSE0");
		objectSoundSE1 = GameObject.Find("System/AudioSE1");
		objectSoundSE2 = GameObject.Find("System/AudioSE2");
		objectSoundSE3 = GameObject.Find("System/AudioSE3");
		
		//サウンドクリップのセット
		//BGM
		audioClipBgm[0] = UnityEngine.Object.Instantiate(bgmClip[0]) as AudioClip;
		audioClipBgm[1] = UnityEngine.Object.Instantiate(bgmClip[1]) as AudioClip;
		audioClipBgm[2] = UnityEngine.Object.Instantiate(bgmClip[2]) as AudioClip;
		audioClipBgm[3] = UnityEngine.Object.Instantiate(bgmClip[3]) as AudioClip;
		
		//SE
		audioClipSe[0] = UnityEngine.Object.Instantiate(seClip[0]) as AudioClip;
		audioClipSe[1] = UnityEngine.Object.Instantiate(seClip[1]) as AudioClip;
		audioClipSe[2] = UnityEngine.Object.Instantiate(seClip[2]) as AudioClip;
		audioClipSe[3] = UnityEngine.Object.Instantiate(seClip[3]) as AudioClip;
		audioClipSe[4] = UnityEngine.Object.Instantiate(seClip[4]) as AudioClip;
		audioClipSe[5] = UnityEngine.Object.Instantiate(seClip[5]) as AudioClip;
		audioClipSe[6] = UnityEngine.Object.Instantiate(seClip[6]) as AudioClip;
		audioClipSe[7] = UnityEngine.Object.Instantiate(seClip[7]) as AudioClip;
		audioClipSe[8] = UnityEngine.Object.Instantiate(seClip[8]) as AudioClip;
		audioClipSe[9] = UnityEngine.Object.Instantiate(seClip[9]) as AudioClip;
		audioClipSe[10] = UnityEngine.Object.Instantiate(seClip[10]) as AudioClip;
		audioClipSe[11] = UnityEngine.Object.Instantiate(seClip[11]) as AudioClip;
		audioClipSe[12] = UnityEngine.Object.Instantiate(seClip[12]) as AudioClip;
		audioClipSe[13] = UnityEngine.Object.Instantiate(seClip[13]) as AudioClip;
		audioClipSe[14] = UnityEngine.Object.Instantiate(seClip[14]) as AudioClip;
		audioClipSe[15] = UnityEngine.Object.Instantiate(seClip[15]) as AudioClip;
		audioClipSe[16] = UnityEngine.Object.Instantiate(seClip[16]) as AudioClip;
		audioClipSe[17] = UnityEngine.Object.Instantiate(seClip[17]) as AudioClip;
		audioClipSe[18] = UnityEngine.Object.Instantiate(seClip[18]) as AudioClip;
		audioClipSe[19] = UnityEngine.Object.Instantiate(seClip[19]) as AudioClip;
		audioClipSe[20] = UnityEngine.Object.Instantiate(seClip[20]) as AudioClip;
	}
	
	/// <summary>
	/// Sets the loop flag on every call, so one source serves both looping music and one-shot
	/// pieces. Assigning a new clip and calling Play replaces whatever was playing.
	/// </summary>
	public virtual void  playBGM(int num, bool loop_flag)
	{
		AudioSource audioSource = null;
		
		audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
		
		audioSource.clip = audioClipBgm[num];
		audioSource.loop = loop_flag;
		
		audioSource.Play();
	}
	
	public virtual void  stopBGM()
	{
		AudioSource audioSource = null;
		
		audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
		
		audioSource.Stop();
	}
	
	//jingleをtrueにすると、サウンドエフェクトがぶつ切れになって、さくっとしなくなるので、やめた。
	public virtual void  playSE(int num, bool jingle)
	{
		
		AudioSource audioSource = null;
		
		// With jingle false, each call takes the next of SE0, SE1 and SE2 in turn, so a new effect
		// cuts off only the one started three calls earlier.
		if (jingle == false)
		{
			//３つのエフェクトを同時になんをふくんで。
			se_count += 1;
			// Wraps after 2, so the counter stays in 0..2 and always matches one of the three
			// sources below.
			if (se_count > 2)
				se_count = 0;
			
			if (se_count == 0)
				audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
			if (se_count == 1)
				audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
			if (se_count == 2)
				audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
		}
		
		// Jingle calls always use SE3 and leave se_count unchanged.
		if (jingle)
			audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
		
		audioSource.clip = audioClipSe[num];
		audioSource.loop = false;
		
		audioSource.Play();
	}
	
	/// <summary>
	/// Stops all four effect sources, including the jingle source; music is left playing.
	/// </summary>
	public virtual void  stopSE()
	{
		AudioSource audioSource = null;
		
		audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
		audioSource.Stop();
		audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
		audioSource.Stop();
		audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
		audioSource.Stop();
		audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
		audioSource.Stop();
	}
	
	/// <summary>
	/// Pauses all four effect sources when flag is true and resumes them when it is false; music is
	/// not touched.
	/// </summary>
	public virtual void  pauseSE(bool flag)
	{
		
		AudioSource audioSource = null;
		
		if (flag)
		{
			audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
			audioSource.Pause();
			audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
			audioSource.Pause();
			audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
			audioSource.Pause();
			audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
			audioSource.Pause();
		}
		else
		{
			audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
			audioSource.UnPause();
			audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
			audioSource.UnPause();
			audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
			audioSource.UnPause();
			audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
			audioSource.UnPause();
		}
	}
	
	public virtual void  setBGMVolume(float data)
	{
		AudioSource audioSource = null;
		
		audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
		
		audioSource.volume = data;
	}
	
	/// <summary>
	/// Applies one volume to all four effect sources, so the jingle source follows the effect
	/// setting; setAllVolume passes 1 or 0.
	/// </summary>
	public virtual void  setSEVolume(float data)
	{
		AudioSource audioSource0 = null;
		AudioSource audioSource1 = null;
		AudioSource audioSource2 = null;
		AudioSource audioSource3 = null;
		
		audioSource0 = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
		audioSource1 = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
		audioSource2 = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
		audioSource3 = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
		
		audioSource0.volume = data;
		audioSource1.volume = data;
		audioSource2.volume = data;
		audioSource3.volume = data;
	}
}
