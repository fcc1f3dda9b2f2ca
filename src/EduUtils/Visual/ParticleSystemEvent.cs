using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// Raises ParticleSystemDone once, when the ParticleSystem on its object has finished.
    /// The check runs in Update, so handlers added right after Instantiate are in time.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

        private bool done;

        private void Update()
        {
            if (done || GetComponent<ParticleSystem>().IsAlive())
            {
                return;
            }
            done = true;
            Finish();
        }

        protected virtual void Finish()
        {
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
        }
    }

    /// <summary>
    /// A ParticleSystemEvent that also destroys its object when the particles have finished.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void Finish()
        {
            base.Finish();
            Destroy(gameObject);
        }
    }
}
