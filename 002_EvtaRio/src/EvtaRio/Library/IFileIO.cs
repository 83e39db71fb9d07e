/*
 * A file that can be read whole, overwritten whole and closed; each call reports through its
 * callback when done.
 */
using System;

namespace EvtaRio.Library
{
	public interface IFileIO
	{
		void Read(Action<string> pDoneCallback);
		void Write(string pContent, Action pDoneCallback);
		void Close();
	}
}
