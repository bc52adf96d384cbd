/*
 * Static helpers for text files under Application.persistentDataPath and for formatting byte
 * sizes. Read and write return false on IOException and put the exception type name, or a message,
 * in the shared static error field, which each later failure overwrites. The size helpers bring a
 * count to bytes with ToByte, then divide by the largest binary unit it exceeds, truncating the
 * result.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.IO;

namespace CalviNor
{
	public class FileManager
	{
		public static string error = "";
		/// <summary>
		/// Ends in a slash so callers can append a bare file name.
		/// </summary>
		public static string APP_DIRECTORY { get { return Application.persistentDataPath + "/"; } }

		public static uint KB { get { return 1024; } }
		public static uint MB { get { return 1048576; } }
		public static uint GB { get { return 1073741824; } }
		
		private static Dictionary<string, int> afc;
		
		public static bool Copy(string from, string to)
		{
            return false;
		}
		
		public static bool Move(string from, string to)
		{
            return false;
		}
		
		public static bool WriteTextFile(string filename, string content)
		{
			try
			{

				//save to app directory first
				if (!Directory.Exists(APP_DIRECTORY))
					Directory.CreateDirectory(APP_DIRECTORY);
				
				// File.Create truncates an existing file, so the new content replaces what was
				// there.
				using (StreamWriter file = new StreamWriter(File.Create(APP_DIRECTORY + filename)))
				{
					file.Write(content);
					file.Close();
				}
				
			}
			catch (IOException e)
			{
                // Only IOException is caught; other exceptions such as UnauthorizedAccessException
                // reach the caller.
                error = e.GetType().ToString();
                return false;
            }

			return true;
		}

		public static bool ReadTextFile(string filename, out string content)
		{

			// A missing file is reported before any open, with a message rather than a type name
			// in error.
			if (!File.Exists(APP_DIRECTORY + filename))
			{
                error = "File doesn't exist.";
				content = null;
                return false;
            }

			try
			{
				
				//read from app file
				StreamReader file = new StreamReader(File.Open(APP_DIRECTORY  + filename, FileMode.Open));
				content = file.ReadToEnd();
				file.Close();
				
			}
			catch (IOException e)
			{
				content = null;
                error = e.GetType().ToString();
                return false;
            }

			return true;
		}
		
		public static bool CheckIfFileExist(string filename)
		{
			if (File.Exists(APP_DIRECTORY + filename))
				return true;
			
			return false;
		}
		
		public static string SizeToString(ulong size)
		{
			// Comparisons are strict: exactly 1024 gives "1024 B", while 1536 gives "1 KB" because
			// integer division drops the fraction.
			if (size > GB)
			{
				return (size / GB).ToString() + " GB";
			}
			else if (size > MB)
			{
				return (size / MB).ToString() + " MB";
			}
			else if (size > KB)
			{
				return (size / KB).ToString() + " KB";
			}
			else
			{
				return size.ToString() + " B";
			}
		}
		
		public static string SizeToString(ulong size, string from)
		{
			return FileManager.SizeToString(FileManager.ToByte(size, from));
		}

        public static string SizeToString(ulong size, string from, string to)
		{
			size = FileManager.ToByte(size, from);
			
			switch(to.ToLower())
			{
			// Unknown target units fall through to bytes, just as ToByte treats any unrecognised
			// source unit as bytes.
			default:
			case "b":
                return size + " B";
				
			case "kb":
				return (size / KB).ToString() + " KB";
				
			case "mb":
				return (size / MB).ToString() + " MB";
				
			case "gb":
				return (size / GB).ToString() + " GB";
			}
			
		}
		
		public static ulong ToByte(ulong size, string from)
		{            
            if (from.ToLower() == "gb")
			{
				// Example: ToByte(3, "MB") returns 3 * 1048576 = 3145728.
				return (ulong)(size * GB);
				
			}
			else if (from.ToLower() == "mb")
			{
				return (ulong)(size * MB);
				
			}
			else if (from.ToLower() == "kb")
			{
				return (ulong)(size * KB);
				
			}
			else
			{
				return size;
			}
		}
		
		public static string GetFileSizeAsString(string filePath)
		{
			// These paths are used as given, not joined to APP_DIRECTORY; FileInfo.Length throws
			// FileNotFoundException when the file is absent.
			return (FileManager.SizeToString((ulong)(new FileInfo(filePath)).Length));
		}
		
		public static long GetFileSize(string filePath)
		{
			return (new FileInfo(filePath)).Length;
		}
		
	}
}
