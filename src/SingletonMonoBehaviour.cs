using UnityEngine;


namespace TordeRel
{
	/// <summary>
	/// A MonoBehaviour of which the scene holds one: the T already there, else one on a new GameObject.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					// An existing T in the scene is reused before any new GameObject is made.
					_instance = FindObjectOfType<T>();

					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}

				return _instance;
			}
		}
	}
}
