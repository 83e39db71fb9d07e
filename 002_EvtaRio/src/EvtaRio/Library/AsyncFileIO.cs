/*
 * Keeps one file under the app's persistent data folder open as a read-write stream for the
 * object's whole lifetime, and creates its directory first. Read and Write both rewind to the
 * start and wait on the begun operation, so they block, and their callbacks run on the caller's
 * thread before the method returns. Write replaces the entire content, and Close releases the
 * stream.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace EvtaRio.Library
{
	public class AsyncFileIO : IFileIO
	{
		FileStream streaming;
		byte[] readBuffer;

		public AsyncFileIO(string pPath, string pFile)
		{
			string filePath = Path.Combine(Application.persistentDataPath , pPath);
			string fullPath = Path.Combine(filePath, pFile);
			Debug.Log($"File Path: {fullPath}\nThe Android path maybe on Phone/Android/data/com.EvtaRio.xxxx/");
			// FileStream with OpenOrCreate creates a missing file but not missing directories, so
			// the folder has to exist before the stream opens.
			CreateDirectoryIfNeeded(fullPath);
			streaming = new FileStream(fullPath, FileMode.OpenOrCreate);
		}

		private static void CreateDirectoryIfNeeded(string pPath)
		{
			string directoryName = Path.GetDirectoryName(pPath);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}

		public void Read(Action<string> pDoneCallback)
		{
			streaming.Position = 0;
			readBuffer = new byte[streaming.Length];
			var async = streaming.BeginRead(readBuffer, 0, readBuffer.Length, null, null);
			async.AsyncWaitHandle.WaitOne();
			int result = streaming.EndRead(async);
			if (result > 0)
			{
				string content = Encoding.UTF8.GetString(readBuffer);
				if (pDoneCallback != null)
				{
					pDoneCallback(content);
				}
			}
			else if (pDoneCallback != null)
			{
				pDoneCallback(string.Empty);
			}
		}

		public void Write(string pContent, Action pDoneCallback)
		{
			byte[] writeBuffer = Encoding.UTF8.GetBytes(pContent);
			streaming.Position = 0;
			var async = streaming.BeginWrite(writeBuffer, 0, writeBuffer.Length, null, null);
			async.AsyncWaitHandle.WaitOne();
			streaming.Flush();
			// Cuts off bytes left over from longer old content: writing 40 bytes over a 100-byte
			// file leaves a 40-byte file.
			streaming.SetLength(streaming.Position);
			streaming.EndWrite(async);
			if (pDoneCallback != null)
			{
				pDoneCallback();
			}
		}

		public void Close()
		{
			streaming.Close();
		}
	}
}
