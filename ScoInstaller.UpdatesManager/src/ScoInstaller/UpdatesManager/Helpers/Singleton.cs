/*
 * Gives each derived type one lazily created shared instance, built by reflection so the type's
 * private parameterless constructor can be called.
 */
using System.Reflection;

namespace ScoInstaller.UpdatesManager.Helpers
{
	public class Singleton<T> where T : class
	{
		#region properties

		private static volatile T instance;

		public static T Instance
		{
			get
			{
				// This is double-checked locking: the volatile field plus the second null check
				// inside the lock stop two threads from creating separate instances.
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
						{
							instance = typeof(T).InvokeMember(typeof(T).Name,
								BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance, null, null,
								null) as T;
						}
					}
				}

				return instance;
			}
		}
#endregion

		protected Singleton()
		{
		}

		protected static readonly object syncRoot = new object();
	}
}
