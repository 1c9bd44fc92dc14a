// Stand-in for Unity's built-in components that the scripts in src/ use (UnityEngine): colliders
// are boxes that do not turn, bodies move by their velocity, and Physics.Raycast finds the box
// that a ray enters first. Cameras, lights, renderers and audio only hold what the scripts set.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            var gap = Num.Vector3.Abs(transform.position.value - other.transform.position.value) * 2;
            var reach = size.value + other.size.value;
            return gap.X < reach.X && gap.Y < reach.Y && gap.Z < reach.Z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // ForceMode.Force over one 0.02 s physics step, on a body of mass 1.
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
    }

    public static class Physics
    {
        // A box that holds the ray's start, like the shooter's own, is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var start = origin.value;
            var dir = Num.Vector3.Normalize(direction.value);
            foreach (var box in Engine.Live<BoxCollider>())
            {
                var half = box.size.value / 2;
                var centre = box.transform.position.value;
                var t1 = (centre - half - start) / dir;
                var t2 = (centre + half - start) / dir;
                var near = Num.Vector3.Min(t1, t2);
                var far = Num.Vector3.Max(t1, t2);
                float enter = Math.Max(near.X, Math.Max(near.Y, near.Z));
                float exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
                if (enter < 0 || enter > exit || enter > maxDistance)
                    continue;
                maxDistance = enter;
                var normal = enter == near.X ? Num.Vector3.UnitX * -Math.Sign(dir.X)
                    : enter == near.Y ? Num.Vector3.UnitY * -Math.Sign(dir.Y) : Num.Vector3.UnitZ * -Math.Sign(dir.Z);
                hitInfo = new RaycastHit { point = Vector3.From(start + dir * enter), normal = Vector3.From(normal), collider = box };
            }
            return hitInfo.collider;
        }
    }

    public class Camera : Behaviour
    {
        // A lens-less camera: the viewport centre at depth z lies on the view's forward line.
        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.forward * position.z;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        // There is no sound device: playing does nothing.
        public void Play() { }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
