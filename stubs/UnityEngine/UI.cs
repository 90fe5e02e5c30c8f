// Stands in for the Unity engine (4.6): the UI's texts, images and buttons, and the events that buttons call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) { calls.Add (call); }

		public void Invoke ()
		{
			foreach (var call in calls.ToArray ()) {
				try {
					call ();
				} catch (Exception e) {
					Console.WriteLine (e);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public readonly UnityEvent onClick = new UnityEvent ();
	}
}
