/*
 * Gives a component type T one shared instance. Instance finds an existing T in the scene or
 * creates a GameObject carrying one. Awake adopts the first instance, keeps it across scene loads
 * and destroys later duplicates. OnDestroy calls OnQuit and clears the reference, so the next
 * access searches again.
 */
using UnityEngine;

namespace ObvaTro
{
    public abstract class MonoSingleton< T > : MonoBehaviour
            where T : MonoSingleton< T >
    {
        private static T          singleInstance;

        protected MonoSingleton() {}

        public static T Instance {
            get {
                if( singleInstance == null ) {
                    singleInstance = FindObjectOfType< T >();
                    if( singleInstance == null ) {
                        singleInstance = new GameObject( typeof( T ).ToString(), typeof( T ) ).GetComponent< T >();
                    }
                }

                return singleInstance;
            }
        }

        public static bool IsInstantiated {
            get {
				// Unlike Instance, this never searches or creates, so callers can test for
				// existence without side effects.
				return singleInstance == null ? false : true;
            }
        }

        private void Awake() {
            if (singleInstance == null || singleInstance == this) {
                DontDestroyOnLoad( gameObject );
                singleInstance = this as T;
                singleInstance.OnAwake();

            } else {
                // Destroys the whole duplicate GameObject, not just this component.
                Destroy(gameObject);
            }
        }

        private void OnDestroy() {
            if( singleInstance == this ) {
                singleInstance.OnQuit();
                singleInstance = null;
            }
        }

        protected virtual void OnAwake() {}

        protected virtual void OnQuit() {}
    }
}
