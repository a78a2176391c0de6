// Stand-in for Unity's built-in components and assets. Nothing simulates physics or plays sound:
// the host sets velocities and wheel rpm, and the fields keep what the scripts set.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public float pitch = 1;

		public void Play() => isPlaying = true;

		public void Pause() => isPlaying = false;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
