// Stand-in for UnityEngine's Behaviour: a component that can be enabled and disabled, which runs OnEnable/OnDisable (written from the game's calls).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (owner != null)
                    Engine.Sync(owner, false);
            }
        }

    }
}
