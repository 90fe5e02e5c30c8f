/*
 * Both methods have empty bodies, so calling them has no effect.
 */
using UnityEngine;

public class txtBonusEvents : MonoBehaviour 
{

	public void PoeniVidljivi()
	{
	}
	
	public void KrajAnimacije()
	{
	}
}
