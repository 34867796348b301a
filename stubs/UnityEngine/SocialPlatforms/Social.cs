// Stand-in of the Unity engine: UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser (no platform to sign in to: the local user is never signed in). Not the engine.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }

			// A sign-in answers not signed in.
			public void Authenticate(Action<bool> callback)
			{
				if (callback != null) callback(false);
			}
		}
	}
}
