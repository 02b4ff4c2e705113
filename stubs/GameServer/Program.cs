// Game-server stand-in: runs GameServer on 127.0.0.1 until it is stopped (Ctrl+C or kill).
using System;
using System.IO;


namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 5080;
			string dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[++i]);
				}
				else if (args[i] == "--data")
				{
					dataFile = args[++i];
				}
			}

			GameServer server = new GameServer(dataFile);
			server.Start(port);
			Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + server.Port + "/ ; point the game at it with "
				+ "WWW_HOSTS=api.mathquest.example=127.0.0.1:" + server.Port + ",www.mathquest.example=127.0.0.1:" + server.Port);

			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
