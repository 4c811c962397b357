using System;
using System.IO;

//We use log4net for logging.
//If you'd like to know about log4net, pls. watch below web site.
//http://logging.apache.org/log4net/index.html 
namespace Zalletix.Framework.Logging
{
	public enum LogLevels
	{
		Fatal,
		Error,
		Warn,
		Info,
		Debug
	}

	public class Logger
	{
		public const string LoggingDirectory = "./Logs/";
		public const string LoggingFilename = "zalletix.log";
		/// <summary>
		/// Unlike LoggingFilename, this constant already includes the directory, so it is used as a
		/// full relative path.
		/// </summary>
		public const string OldLoggingFilename = LoggingDirectory + "old_zalletix.log";

		private static log4net.ILog logger = null;
		
		
		/// <summary>
		/// Higher values let more levels through. The default, Info (3), drops Debug (4) messages.
		/// </summary>
		private static int outputLogLevel = (int)LogLevels.Info;

		public static int OutputLogLevel
		{
			get { return outputLogLevel; }
			set { outputLogLevel = value; }
		}

		private Logger()
		{
		}

		/// <summary>
		/// Must run before the other methods write to the file, because only this call creates the
		/// log4net logger. Later calls skip the setup and write only the banner.
		/// </summary>
		public static void StartLog(string message)
		{
			try
			{
				if(logger == null)
				{
					string filepath = LoggingDirectory + LoggingFilename;
					if(!Directory.Exists(LoggingDirectory))
					{
						Directory.CreateDirectory(LoggingDirectory);
					}
					if(File.Exists(filepath))
					{
						FileInfo file = new FileInfo(filepath);
						// Over 5,000,000 bytes the current file is copied over the old one, and
						// the log starts again in a new current file.
						if(file.Length > 5000000)//5Mbytes
						{
							// Overwriting keeps just one older generation of the log.
							File.Copy(filepath, OldLoggingFilename, true);
							File.Delete(filepath);
						}
					}

					log4net.Layout.PatternLayout layout =
						new log4net.Layout.PatternLayout("[%d{ISO8601}][%t][%-5p]: %m%n");
					// log4net would take a relative path from the program's own folder; the full path
					// keeps the log in the folder whose file was checked above.
					log4net.Appender.FileAppender appender =
						new log4net.Appender.FileAppender(layout, Path.GetFullPath(filepath));
					log4net.Config.BasicConfigurator.Configure(appender);
					logger = log4net.LogManager.GetLogger("zalletix-log");
				} 

				Log(LogLevels.Info, "-----------------------------------------------------");
				Log(LogLevels.Info, message);
				Log(LogLevels.Info, "-----------------------------------------------------");
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}

		public static void Info(string message)
		{
			try
			{
				Logger.Log(LogLevels.Info, message);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}
		public static void Warn(string message)
		{
			try
			{
				Logger.Log(LogLevels.Warn, message);
				// Each warning is followed by the current stack trace at the same level.
				Logger.Log(LogLevels.Warn, Environment.StackTrace);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}
		public static void Error(string message)
		{
			try
			{
				Logger.Log(LogLevels.Error, message);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}
		public static void Fatal(string message)
		{
			try
			{
				Logger.Log(LogLevels.Fatal, message);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}
		public static void Fatal(Exception ex)
		{
			try
			{
				if(ex != null)
				{
					Logger.Log(LogLevels.Fatal, ex.ToString());
				}
			}
			catch(Exception ex2)
			{
				System.Console.WriteLine(ex2.ToString());
			}
		}
		public static void Debug(string message)
		{
			try
			{
				Logger.Log(LogLevels.Debug, message);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Writes the message to the file when its level passes the threshold and then always
		/// echoes it to the console. A null message writes nothing anywhere.
		/// </summary>
		public static void Log(LogLevels logLevel, string message)
		{
			try
			{
				if(message == null)
				{
					return;
				}
				// Each level is written only when OutputLogLevel is at least its enum value.
				// Example: with OutputLogLevel 3 (Info), Warn passes because 3 >= 2, and Debug is
				// dropped because 3 < 4.
				if((logLevel == LogLevels.Debug) && (outputLogLevel >= (int)LogLevels.Debug))
				{
					logger.Debug(message);
				}
				if((logLevel == LogLevels.Info) && (outputLogLevel >= (int)LogLevels.Info))
				{
					logger.Info(message);
				}
				if((logLevel == LogLevels.Warn) && (outputLogLevel >= (int)LogLevels.Warn))
				{
					logger.Warn(message);
				}
				if((logLevel == LogLevels.Error) && (outputLogLevel >= (int)LogLevels.Error))
				{
					logger.Error(message);
				}
				// Fatal is written whatever OutputLogLevel is.
				if(logLevel == LogLevels.Fatal)
				{
					logger.Fatal(message);
				}
			}
			catch(Exception ex)
			{
				// If logger is still null because StartLog has not run, the call throws here, and
				// the exception is printed instead of written.
				System.Console.WriteLine(ex.ToString());
			}
			// The console line is written even for levels the threshold filtered out of the file.
			System.Console.WriteLine(logLevel.ToString() + ": " + message);
		}
	}
}
