using LuaInterface;

public class ActorAttachmentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ActorAttachment), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
