using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a level as the game joins it: the example's tablet and level builders on the stand-in
/// engine, the host's actions, uploads to a listener on 127.0.0.1, and what was printed.
/// </summary>
public abstract class Game : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<string> uploads = new List<string>();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Game()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add(server + "/");
		listener.Start();
		Task.Run(Serve);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		Levels.SetUpTablet();
		Levels.Register(server);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	// The paths and queries that reached the server, in order.
	protected List<string> Uploads
	{
		get
		{
			lock (uploads)
			{
				return new List<string>(uploads);
			}
		}
	}

	// A fresh engine and empty PlayerPrefs, then level with the actions.
	protected static void Play(string level, params string[] actions)
	{
		Host.Start(level);
		Do(actions);
	}

	protected static void Do(params string[] actions)
	{
		foreach (string action in actions)
		{
			Host.Do(action);
		}
	}

	protected static void DragTo(float x)
	{
		Host.Do("drag " + x.ToString(CultureInfo.InvariantCulture));
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string SpriteOf(string name)
	{
		return Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	protected static bool Shown(string name)
	{
		return Find(name).GetComponent<Renderer>().enabled;
	}

	protected static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		listener.Close();
	}

	void Serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				lock (uploads)
				{
					uploads.Add(context.Request.Url.PathAndQuery);
				}
				context.Response.Close();
			}
		}
		catch (Exception)
		{
			// The listener was closed.
		}
	}
}
