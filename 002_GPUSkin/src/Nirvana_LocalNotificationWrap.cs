using UnityEngine;
using LuaInterface;
using Nirvana;

public class Nirvana_LocalNotificationWrap
{
	public static void Register(LuaState L)
	{
#if UNITY_5_3_OR_NEWER
		L.BeginStaticLibs("LocalNotification");
		L.EndStaticLibs();
#else
		L.BeginPackage("Nirvana.LocalNotification", 3);
		L.EndPackage();
#endif
	}
}
