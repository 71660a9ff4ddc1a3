// Stand-in for the Unity engine: coroutines, what they wait for, and WWW, which makes a real HTTP GET.
using System;
using System.Collections;
using System.Net.Http;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int frame;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Null waits a frame, WaitForSeconds until its time has passed, WWW until it is done.
		internal bool Ready
		{
			get
			{
				object wait = routine.Current;
				if (wait is WaitForSeconds)
				{
					return Time.time >= resumeAt;
				}
				return wait is WWW www ? www.isDone : frame < Engine.frame;
			}
		}

		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			if (!routine.MoveNext())
			{
				return false;
			}
			frame = Engine.frame;
			resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}

	// The GET is made at once and waited for, so a coroutine that yields it goes on at the next
	// frame. When nothing answers, error says why; nothing is thrown.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		public WWW(string url)
		{
			this.url = url;
			try
			{
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
	}
}
