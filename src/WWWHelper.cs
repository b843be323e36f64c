using System;
using UnityEngine;


namespace TordeRel
{
	/// <summary>
	/// Helper functions for WWW.
	/// </summary>
	public static class WWWHelper
	{
		public static WWW FromUri(Uri uri)
		{
			// WWW has issues with raw IPs so the double slash is needed
			// http://forum.unity3d.com/threads/www-only-seems-to-support-urls-not-ip.302826/#post-2046847
			if (uri.IsUnc)
			{
				// A UNC Uri has the file scheme, so index 5 falls just after "file:" and the
				// result has four slashes.
				return new WWW(uri.AbsoluteUri.Insert(5, "//"));
			}
			else
			{
				return new WWW(uri.AbsoluteUri);
			}
		}
	}
}
