/*
 * Fans one NotificationCenter message out to many callbacks. Each string key maps to a list of
 * callbacks. The first registration for a key subscribes one dispatcher on the global
 * NotificationCenter under key.GetHashCode(). The dispatcher looks the key up at post time, so
 * callbacks added later are called without subscribing again. When Remove empties a key's list,
 * the key is dropped and the center observer for that hash is removed.
 */
using System;
using System.Collections.Generic;

public class OneToMoreEventListener
{
	private Dictionary<string, List<System.Action<System.Object>>> listeners = 
		new Dictionary<string, List<System.Action<System.Object>>> (); 

	/// <summary>
	/// 注册
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="cb">Cb.</param>
	public void Regiest(string key, System.Action<System.Object> cb)
	{
		if (listeners.ContainsKey (key))
		{
			// Duplicates are allowed; each registration is called once per post.
			listeners [key].Add(cb);
		}
		else
		{
			listeners [key] = new List<System.Action<System.Object>> { cb };
			NotificationCenter.GetInstance ().AddObsever (key.GetHashCode (), (obj) => {
				// At post time, a key that has since been removed calls nothing.
				if (listeners.ContainsKey(key))
				{
					List<System.Action<System.Object>> funcs = listeners[key];
					for (int i = 0; i < funcs.Count;i++)
					{
						funcs[i](obj);
					}
				}
			});
		}
	}

	/// <summary>
	/// 反注册
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="cb">Cb.</param>
	public void Remove(string key,System.Action<System.Object> cb)
	{
		if (!listeners.ContainsKey (key))
		{
			return;
		}

		List<System.Action<System.Object>> funcs = listeners [key];
		for (int i = 0; i < funcs.Count;i++)
		{
			// Matches by delegate equality.
			if (funcs [i] == cb)
			{
				funcs.Remove (cb);
			}
		}

		if (funcs.Count == 0)
		{
			listeners.Remove (key);
			// Unsubscribes under the same hash key used when the dispatcher was added.
			NotificationCenter.GetInstance ().RemoveObsever (key.GetHashCode (),null);
		}
	}
}
