/*
 * Calls the native remind_ function everywhere except in the macOS Unity editor.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class RequestReview
{	
	[DllImport ("__Internal")]
	private static extern void remind_();
	public static void remind(){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			remind_();
		}
	}
}
