using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Places effect prefabs from Resources.
    /// </summary>
    public class ParticleManager
    {
        /// <summary>
        /// Creates the effect at the world position, facing right for a positive direction and
        /// left for a negative one. With isFollow it becomes a child of parent (when given) and
        /// moves with it; otherwise it stays where it was placed.
        /// </summary>
        public GameObject PlayEffect(string path, Vector3 position, Transform parent, int direction, bool isFollow = true)
        {
            GameObject effect = Object.Instantiate(Resources.Load(path) as GameObject);
            effect.transform.position = position;
            Vector3 scale = effect.transform.localScale;
            effect.transform.localScale = new Vector3(direction < 0 ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x), scale.y, scale.z);
            if (isFollow && parent != null)
            {
                effect.transform.SetParent(parent, true);
            }

            return effect;
        }
    }
}
