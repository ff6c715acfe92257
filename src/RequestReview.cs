/*
 * Calls the native remind_ function on iOS, the only place where the internal library holds it.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class RequestReview
{	
	[DllImport ("__Internal")]
	private static extern void remind_();
	public static void remind(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			remind_();
		}
	}
}
