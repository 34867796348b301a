// Stand-in of the Unity engine: UnityEngine.WWW (file:// URLs only, read at once; there is no network here).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		readonly byte[] m_Bytes = new byte[0];

		public string error { get; private set; }

		public WWW(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsFile)
			{
				error = "unsupported URL (the stand-in reads file:// URLs only)";
				return;
			}
			try
			{
				m_Bytes = File.ReadAllBytes(uri.LocalPath);
			}
			catch (Exception e)
			{
				error = e is FileNotFoundException || e is DirectoryNotFoundException ? "404 Not Found" : e.Message;
			}
		}

		public override bool keepWaiting { get { return false; } }

		public byte[] bytes { get { return m_Bytes; } }

		public void Dispose() { }
	}
}
