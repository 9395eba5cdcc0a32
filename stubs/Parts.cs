// Stand-in for the Unity engine's sound, animation, effects, lights, physics and camera. Nothing is
// played, drawn or simulated: each part records what it was asked to do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AudioClip : Object {
        public string name;
    }

    public class AudioSource : Component {
        public float spatialBlend;
        // "Play", "Pause", "Stop" and the names of the clips played once, in order.
        public List<string> log = new List<string>();

        public void PlayOneShot(AudioClip clip) => log.Add(clip.name);
        public void Play() => log.Add("Play");
        public void Pause() => log.Add("Pause");
        public void Stop() => log.Add("Stop");
    }

    public class AudioListener : Component {
    }

    public class Animator : Component {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component {
        public Vector3 velocity;

        // A mass of 1: the impulse is the change of velocity.
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
    }

    public class ParticleSystem : Component {
        public int plays;

        public void Play() => plays++;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Component {
        public LightShadows shadows;
    }

    // A box of the given size around its object's position.
    public class Collider : Component {
        public Vector3 size = Vector3.one;
    }

    public struct ContactPoint {
        public Vector3 point;
    }

    public class Collision {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct Ray {
        public Vector3 origin;
    }

    public struct RaycastHit {
        public Collider collider;
    }

    // Looks along z; a screen pixel is one unit.
    public class Camera : Component {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = transform.position + new Vector3(pos.x, pos.y, 0) };
    }

    public static class Physics {
        // The nearest active collider straight ahead of the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit {
                collider = Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>())
                    .Where(c => c != null && Ahead(ray, c) > 0).OrderBy(c => Ahead(ray, c)).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }

        static float Ahead(Ray ray, Collider c) {
            Vector3 d = c.transform.position - ray.origin;
            return Math.Abs(d.x) <= c.size.x / 2 && Math.Abs(d.y) <= c.size.y / 2 ? d.z : -1;
        }
    }

    public class RequireComponent : Attribute {
        public RequireComponent(Type type) {
        }
    }
}
