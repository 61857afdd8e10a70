// Stand-ins for the tk2d sprite toolkit and the audio toolkit's AudioController: no renderer or sound device here,
// so sprites keep their colour, the animator its state, and sounds are named on standard error.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing { get; private set; }
	public void Play() { Playing = true; }
	public void Stop() { Playing = false; }
}

public static class AudioController
{
	public static void Play(string audioID) { Console.Error.WriteLine("sound: " + audioID); }
	public static void PlayMusic(string audioID) { Console.Error.WriteLine("music: " + audioID); }
	public static void PauseMusic(float fadeOut) { Console.Error.WriteLine("music paused"); }
}
