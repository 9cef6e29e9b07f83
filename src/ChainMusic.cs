/*
 * Keeps one persistent music player that plays a menu track in scenes listed in menuSceneNames and
 * otherwise cycles a shuffled track list, crossfading between two audio sources. The first
 * instance sets itself up in Start, and later copies destroy themselves. Setting musicOn or
 * suppress calls UpdateState, which either cold-starts or stops playback. Update then runs
 * crossfades, counts loop wraps and moves to the next track when the count runs out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ChainMusic : MonoBehaviour
{
	public static ChainMusic instance;

	public AudioClip menuTrack;
	public AudioClip[] tracks;
	public string[] menuSceneNames;
	public float transitionTime=5.0f;
	public AnimationCurve transitionCurve;
	public int minimumIterations=2, maximumIterations=4;

	const string prefKey="musicOn";

	AudioSource currentTrack;
	AudioSource priorTrack;

	int iterationsRemaining;
	float lastObservedTime;

	/// <summary>
	/// Non-null only while a crossfade runs, going from 0 to just past 1.
	/// </summary>
	float? transitionProgress;

	bool? _musicOn;
	bool _suppress;

	public bool musicOn
	{
		get
		{
			// Read from prefs on first use only, and a missing key counts as on.
			if (!_musicOn.HasValue)
				_musicOn=PlayerPrefs.GetInt(prefKey, 1)==1;
			return _musicOn.Value;
		}
		set {
			_musicOn=value;
			PlayerPrefs.SetInt(prefKey, value ? 1 : 0);
			UpdateState();
		}
	}
	
	public bool suppress
	{
		get { return _suppress; }
		set {
			_suppress=value;
			UpdateState();
		}
	}

	bool shouldBeOn { get { return musicOn && !suppress; } }
	bool startComplete { get { return currentTrack!=null; } }
	bool isPlayingMenuTrack { get { return currentTrack.clip==menuTrack; } }

	bool isInMenu { get { return Array.IndexOf(menuSceneNames, Application.loadedLevelName)>=0; } }

	public bool debug;

	void refreshIterationCount () {
		// The integer Range leaves out its upper bound, so 2 and 4 give 2 or 3 plays.
		iterationsRemaining=UnityEngine.Random.Range (minimumIterations, maximumIterations);
		if (debug) Debug.Log ("Iterations remaining: "+iterationsRemaining);
	}
	
	void Start ()
	{
		if (instance==null) {
			instance=this;
			DontDestroyOnLoad (gameObject);

			currentTrack=gameObject.AddComponent<AudioSource>();
			priorTrack=gameObject.AddComponent<AudioSource>();

			currentTrack.loop=true;
			priorTrack.loop=true;

			// shuffle the tracks array
			var a=new List<AudioClip>(tracks);
			var b=new List<AudioClip>(tracks.Length);
			// Takes a random remaining clip on each pass, so the array ends up with the same clips
			// in random order.
			while (a.Count>0) {
				int n=UnityEngine.Random.Range(0, a.Count);
				b.Add (a[n]);
				a.RemoveAt(n);
			}
			tracks=b.ToArray();

			UpdateState();
		} else if (instance!=this) {
			Destroy (gameObject);
		}
	}

	void UpdateState ()
	{
		if (shouldBeOn) {
			if (currentTrack!=null)
				ColdStart ();
		} else {
			currentTrack.Stop();
			priorTrack.Stop();
		}
	}

	void StartTrack (AudioClip clip, bool transition=false)
	{
		// Refresh the loop since we're playing something new
		refreshIterationCount ();

		if (transition) {
			// The playing source becomes the one fading out, and the freed source takes the new
			// clip at volume zero.
			SwapTracks ();
			transitionProgress=0f;
		}

		currentTrack.clip=clip;
		currentTrack.Play ();
		currentTrack.volume=transition ? 0f : 1f;
	}

	void ColdStart ()
	{
		StartTrack (isInMenu ? menuTrack : tracks[UnityEngine.Random.Range(0, tracks.Length)], false);
		lastObservedTime=0;
	}

	void SwapTracks ()
	{
		var old=priorTrack;
		priorTrack=currentTrack;
		currentTrack=old;
	}

	void Update ()
	{
		if (!shouldBeOn)
			return;

		if (transitionProgress.HasValue) {
			currentTrack.volume=transitionCurve.Evaluate (transitionProgress.Value);
			priorTrack.volume=transitionCurve.Evaluate (1f-transitionProgress.Value);

			// With transitionTime 5, the fade takes about five seconds.
			transitionProgress+=Time.deltaTime/transitionTime;
			if (transitionProgress>1f) {
				priorTrack.Stop ();
				transitionProgress=null;
			} 
		} else if (isInMenu) {
			if (!isPlayingMenuTrack)
				StartTrack (menuTrack, true);
		} else {
			// A playback time lower than last frame's means the looping clip wrapped around once.
			if (currentTrack.time<lastObservedTime) {
				iterationsRemaining--;
				if (debug) Debug.Log ("Clock passed");
				if (iterationsRemaining>0 && debug) Debug.Log ("Iterations remaining: "+iterationsRemaining);
			}

			if (iterationsRemaining==0 || isPlayingMenuTrack) {
				if (debug) Debug.Log ("Cycling track.");
				// The menu track is not in the array, so IndexOf gives -1 and play moves to track
				// 0; the last track also wraps to 0.
				int i=Array.IndexOf(tracks, currentTrack.clip);
				int j=i+1;
				if (j>=tracks.Length) {
					j=0;
				}
				if (debug) Debug.Log ("Switching from track "+i+" to "+j);
				StartTrack(tracks[j], true);
			}
		}

		lastObservedTime=currentTrack.time;
	}
}
