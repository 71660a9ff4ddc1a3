// A plain stand-in for the study's research server (a game's server is not rebuilt): it listens on
// 127.0.0.1 only, prints each request's path and query on a line of its own, and answers 200.
// dotnet run --project stubs/ResearchServer -- PORT (8080 by default)
using System;
using System.Net;

string port = args.Length > 0 ? args[0] : "8080";
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
while (true)
{
	HttpListenerContext context = listener.GetContext();
	Console.WriteLine(context.Request.Url.PathAndQuery);
	context.Response.StatusCode = 200;
	context.Response.Close();
}
