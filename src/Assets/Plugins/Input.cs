/*
 * A class named Input in the global namespace takes precedence over UnityEngine.Input for
 * unqualified calls in scripts compiled with it. Every mouse and key query passes through only
 * while bInterakcija is true. TurnOffUserInteraction and TurnOnUserInteraction flip that flag, and
 * multiTouchEnabled passes through regardless of it.
 */
using UnityEngine;

//Stoji ispred UnityEngine.Input za sve skripte: dok Android prikazuje reklamu, dodiri i tasteri se ne racunaju
public class Input : MonoBehaviour {

	/// <summary>
	/// The flag starts true, so input counts before either method is first called.
	/// </summary>
	private static bool bInterakcija = true;

	public static bool multiTouchEnabled {
		get { return UnityEngine.Input.multiTouchEnabled; }
		set { UnityEngine.Input.multiTouchEnabled = value; }
	}

	public static void TurnOffUserInteraction () {
		bInterakcija = false;
	}

	public static void TurnOnUserInteraction () {
		bInterakcija = true;
	}

	public static bool GetMouseButtonDown (int button) {
		return bInterakcija && UnityEngine.Input.GetMouseButtonDown (button);
	}

	public static bool GetMouseButtonUp (int button) {
		return bInterakcija && UnityEngine.Input.GetMouseButtonUp (button);
	}

	public static bool GetMouseButton (int button) {
		return bInterakcija && UnityEngine.Input.GetMouseButton (button);
	}

	public static bool GetKeyDown (KeyCode key) {
		return bInterakcija && UnityEngine.Input.GetKeyDown (key);
	}
}
