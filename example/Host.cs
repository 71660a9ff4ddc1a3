/*
 * Turns text lines into engine work. A pref line only sets a PlayerPrefs int. The first other line
 * plays one frame, so the level that Start asked for loads before any touch. After that, each line
 * becomes touches held for a frame, frames run for a wait, or a printed state of an object. Play
 * sets Input.touches only for the frames it runs and clears them afterwards, so no touch leaks
 * into a later wait.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's player would do it: it plays frames of 1/50 s and turns the user's
/// actions, one a line, into touches on the tablet.
/// </summary>
public static class Host
{
	public const float Frame = 1 / 50f;
	static bool begun;

	// A fresh engine that loads level on the first action that is not a pref.
	public static void Start(string level)
	{
		Engine.Reset();
		Application.LoadLevel(level);
		begun = false;
	}

	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		// A number that does not parse throws FormatException, which is caught below and reported
		// the same way as an unknown action.
		try
		{
			if (words[0] == "pref" && words.Length == 3)
			{
				PlayerPrefs.SetInt(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
				return;
			}
			if (!begun)
			{
				begun = true;
				Play(1);
			}
			// The key is the verb alone for a one-word line, or else the verb and its word count,
			// so "tap 100 100" becomes "tap 3"; a wrong count matches no case and reaches the
			// error line.
			switch (words.Length == 1 ? words[0] : words[0] + " " + words.Length)
			{
				case "drag 2":
					GameObject cube = GameObject.Find("ControlCube");
					if (cube != null)
					{
						Vector3 at = cube.transform.position;
						cube.transform.position = new Vector3(Number(words[1]), at.y, at.z);
					}
					Play(1, new Touch { phase = TouchPhase.Moved });
					return;
				case "release":
					Play(1, new Touch { phase = TouchPhase.Ended });
					return;
				case "tap 3":
					Vector2 position = new Vector2(Number(words[1]), Number(words[2]));
					Play(1, new Touch { phase = TouchPhase.Began, position = position });
					Play(1, new Touch { phase = TouchPhase.Ended, position = position });
					return;
				case "wait 2":
					// Seconds become whole frames of 0.02 s, so wait 0.5 plays 25 frames.
					Play((int)Math.Round(Number(words[1]) / Frame));
					return;
				case "show 2":
					Show(words[1]);
					return;
			}
		}
		catch (FormatException)
		{
		}
		Console.Error.WriteLine("unknown action: " + line);
	}

	static void Play(int frames, params Touch[] touches)
	{
		Input.touches = touches;
		for (int i = 0; i < frames; i++)
		{
			Engine.PlayFrame(Frame);
		}
		Input.touches = new Touch[0];
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine(name + ": none");
			return;
		}
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Renderer renderer = go.GetComponent<Renderer>();
		Console.WriteLine(name + ": position " + go.transform.position + " scale " + go.transform.localScale
			+ " sprite " + (sprite != null && sprite.sprite != null ? sprite.sprite.name : "none")
			+ (renderer == null ? "" : renderer.enabled ? " shown" : " hidden"));
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
