// Plain stand-in for the Flurry analytics service: keeps and prints the session's key and log level.
using System;

namespace Analytics {
	public enum LogLevel { All }

	public interface IAnalytics {
		void SetLogLevel(LogLevel level);
		void StartSession(string iOSApiKey, string androidApiKey);
	}

	public class MonoSingleton<T> where T : new() {
		public static readonly T Instance = new T();
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics {
		public LogLevel logLevel;
		public string apiKey;

		public void SetLogLevel(LogLevel level) => logLevel = level;

		// The game runs on Android, so the session takes the Android key.
		public void StartSession(string iOSApiKey, string androidApiKey) {
			apiKey = androidApiKey;
			Console.WriteLine("Flurry: session started with key " + apiKey + ", log level " + logLevel);
		}
	}
}
