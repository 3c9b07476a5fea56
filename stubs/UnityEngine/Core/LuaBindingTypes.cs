// Stand-in for the Unity types and members only the game's Lua bindings name (the wraps, EnumSettings in
// Injection.cs, DelegateFactory and LuaBinder): enums with Unity's values, types the wraps only register, and
// the Camera overload the wraps call (their Transform overloads are in Transform.cs).
namespace UnityEngine
{
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public partial class TrackedReference { }
	public partial struct PhysicsScene { }
	public partial struct ModifiableContactPair { }
	public sealed partial class TextMesh : Component { }
	public sealed partial class Canvas { public delegate void WillRenderCanvases(); }

	public partial class Camera
	{
		// No stereo rendering here: every eye sees the mono view.
		public Ray ScreenPointToRay(Vector3 pos, MonoOrStereoscopicEye eye) => ScreenPointToRay(pos);
	}
}

namespace UnityEngine.Animations
{
	public partial struct ConstraintSource { }
}

namespace UnityEngine.UI
{
	public partial class Selectable { public enum Transition { None = 0, ColorTint = 1, SpriteSwap = 2, Animation = 3 } }
	public partial class RectMask2D : EventSystems.UIBehaviour { }
}

namespace UnityEngine.EventSystems
{
	public abstract partial class AbstractEventData { }
}
